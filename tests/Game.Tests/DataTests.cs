/*
 * Loads the shipped data bundles directly and checks lookups, references between tables, text keys
 * and two parsing helpers of GameData. Load<T> opens a bundle through WWW and casts its main
 * asset, so a wrong type yields null rather than throwing. The key test gathers every literal key
 * from the source tree, adds keys that code assembles from enum names and row numbers, then loads
 * both text stores and fails on any key that comes back unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game's tables, read from the shipped bundles as GameDatasManager reads them.
public class DataTests : HostTest
{
	static T Load<T>(string file) where T : Object
	{
		WWW www = new WWW("file://" + Application.dataPath + "/StreamingAssets/DataFolder/" + file);
		Assert.Null(www.error);
		// The `as T` cast gives null when the asset is of another type.
		return www.assetBundle.mainAsset as T;
	}

	[Fact]
	public void ItemTableAnswersShippedItemsAndNullForUnknownIds()
	{
		ItemData items = Load<ItemData>("Item.assetbundle");
		// Lookups need Init first; the id 4443 item is medicine.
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
		// Only the fighter and NPC tables are queried, so only they need Init; the team table is
		// just enumerated.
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

	// Every text key that src looks up, as written and as the code builds it, has its text in the shipped packs.
	[Fact]
	public void EveryTextKeyTheCodeLooksUpHasItsText()
	{
		List<string> uiKeys = new List<string>();
		List<string> taskKeys = new List<string>();
		foreach (string file in Directory.GetFiles(Path.Combine(RepoRoot(), "src"), "*.cs", SearchOption.AllDirectories))
		{
			string code = File.ReadAllText(file);
			// Only calls with a single literal key are caught, so keys built at run time are added
			// by hand below.
			foreach (Match m in Regex.Matches(code, "Localization\\.Localize\\(\"([^\"]+)\"\\)"))
				uiKeys.Add(m.Groups[1].Value);
			foreach (Match m in Regex.Matches(code, "languageMgr\\.GetText\\(\"([^\"]+)\"\\)"))
				taskKeys.Add(m.Groups[1].Value);
		}
		foreach (string scene in System.Enum.GetNames(typeof(SceneName)))
			if (scene != "None" && scene != "Null" && scene != "CurrentScene")
				uiKeys.Add("SceneName-" + scene);
		foreach (string type in System.Enum.GetNames(typeof(SkillType)))
			uiKeys.Add("WuGongTipManage-" + type);
		foreach (string type in System.Enum.GetNames(typeof(AttributeType)))
			if (type != "None")
				uiKeys.Add("ItemInfo-" + type);
		foreach (string type in System.Enum.GetNames(typeof(NeiGongType)))
			if (type != "None")
				uiKeys.Add("NeiGongTipManage-" + type);
		// the bag's attribute rows 0..13 (0 and 2 have no tip), the attribute window's rows 0..8 and 0..11, six quality levels
		for (int i = 1; i < 14; i++)
			if (i != 2)
				uiKeys.AddRange(new[] { "BagWindow-name" + i, "BagWindow-Tip" + i });
		for (int i = 0; i < 12; i++)
		{
			if (i < 9)
				uiKeys.AddRange(new[] { "AttributeWindow-leftName" + i, "AttributeWindow-leftTip" + i });
			uiKeys.AddRange(new[] { "AttributeWindow-rightName" + i, "AttributeWindow-rightTip" + i });
			if (i < 6)
				uiKeys.Add("SystemSetWindow-HuaZi" + i);
		}

		string folder = Path.Combine(Application.dataPath, "StreamingAssets/TaskInfo");
		// UI texts come from the UIWindowChinese pack; every other pack goes to LanguageManager
		// under its file name.
		Localization.instance.LoadUIInfo(new WWW("file://" + folder + "/UIWindowChinese.ABdata").assetBundle.mainAsset as TextAsset);
		LanguageManager lang = new LanguageManager();
		foreach (string file in Directory.GetFiles(folder, "*.ABdata"))
			if (Path.GetFileNameWithoutExtension(file) != "UIWindowChinese")
				lang.LoadAnTxTEx(File.ReadAllText(file), Path.GetFileNameWithoutExtension(file));
		// A lookup that returns the key itself marks the key as missing.
		Assert.Empty(uiKeys.FindAll(k => Localization.Localize(k) == k));
		Assert.Empty(taskKeys.FindAll(k => lang.GetText(k) == k));
	}

	[Fact]
	public void ReadIntReadsNumbersAndNumberTextAndOtherTextAsZero()
	{
		Assert.Equal(-1, GameData.ReadInt("-1"));
		// "12.0" reads as 12 and the double 7.0 as 7, while empty, non-numeric and null input read
		// as 0.
		Assert.Equal(12, GameData.ReadInt("12.0"));
		Assert.Equal(7, GameData.ReadInt(7.0));
		Assert.Equal(0, GameData.ReadInt(""));
		Assert.Equal(0, GameData.ReadInt("abc"));
		Assert.Equal(0, GameData.ReadInt(null));
	}

	[Fact]
	public void ItemNameShowsItsQualityAsAColour()
	{
		// A leading G or B picks the colour and is dropped from the name; with no letter the name
		// is white.
		Assert.Equal("[96ff00]长剑[-]", GameData.GetItemName("G长剑"));
		Assert.Equal("[00DEFF]钢刀[-]", GameData.GetItemName("B钢刀"));
		Assert.Equal("[ffffff]布衣[-]", GameData.GetItemName("布衣"));
	}
}
