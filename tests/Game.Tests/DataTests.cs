using UnityEngine;
using Xunit;

// The game's tables, read from the shipped bundles as GameDatasManager reads them.
public class DataTests : HostTest
{
	static T Load<T>(string file) where T : Object
	{
		WWW www = new WWW("file://" + Application.dataPath + "/StreamingAssets/DataFolder/" + file);
		Assert.Null(www.error);
		return www.assetBundle.mainAsset as T;
	}

	[Fact]
	public void ItemTableAnswersShippedItemsAndNullForUnknownIds()
	{
		ItemData items = Load<ItemData>("Item.assetbundle");
		items.Init();

		ItemInfo revive = items.GetItemInfo(4443);
		Assert.NotNull(revive);
		Assert.Equal(ItemType.Medicine, revive.eType);
		Assert.Null(items.GetItemInfo(0));
		Assert.Null(items.GetItemInfo(12345));
	}

	[Fact]
	public void EveryTeamMemberIsAFightingNpcAndAnNpc()
	{
		FightTeamData teams = Load<FightTeamData>("Team.assetbundle");
		FightNPCData fighters = Load<FightNPCData>("FightingNPC.assetbundle");
		GameNPCData npcs = Load<GameNPCData>("NPC.assetbundle");
		fighters.Init();
		npcs.Init();

		Assert.NotEmpty(teams.allTeamInfo);
		foreach (FightTeamInfo team in teams.allTeamInfo)
			foreach (TeamNPC member in team.allTeamNPCs)
			{
				Assert.NotNull(fighters.GetFightNPCInfo(member.nNPCID));
				Assert.NotNull(npcs.GetNPCInfo(member.nNPCID));
			}
	}

	[Fact]
	public void ReadIntReadsNumbersAndNumberTextAndOtherTextAsZero()
	{
		Assert.Equal(-1, GameData.ReadInt("-1"));
		Assert.Equal(12, GameData.ReadInt("12.0"));
		Assert.Equal(7, GameData.ReadInt(7.0));
		Assert.Equal(0, GameData.ReadInt(""));
		Assert.Equal(0, GameData.ReadInt("abc"));
		Assert.Equal(0, GameData.ReadInt(null));
	}

	[Fact]
	public void ItemNameShowsItsQualityAsAColour()
	{
		Assert.Equal("[96ff00]长剑[-]", GameData.GetItemName("G长剑"));
		Assert.Equal("[00DEFF]钢刀[-]", GameData.GetItemName("B钢刀"));
		Assert.Equal("[ffffff]布衣[-]", GameData.GetItemName("布衣"));
	}
}
