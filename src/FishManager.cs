using UnityEngine;
using System.Collections.Generic;

//钓鱼管理: the level's fishing spots ("10_DesignLevel/LevelFunc/DiaoYuPos" children); walking up to one
//opens the fishing panel; a catch is rolled from the fish table
public class FishManager
{
	//离钓鱼点多近开始钓鱼
	public float fFishDistance = 2f;
	List<OneFishData> allFishData = new List<OneFishData>();
	List<Transform> fishSpots = new List<Transform>();
	bool bNearSpot = false;
	System.Random rand = new System.Random();

	public void InitFishData(FishItemData data)
	{
		allFishData = data.allFishData;
	}

	public void EnterScene()
	{
		fishSpots.Clear();
		bNearSpot = false;
		Transform spots = GameObject.Find("10_DesignLevel/LevelFunc/DiaoYuPos").transform;
		for (int i = 0; i < spots.childCount; i++)
		{
			fishSpots.Add(spots.GetChild(i));
		}
	}

	public void Update()
	{
		Actor major = Main.actorMgr.GetMajor();
		if (fishSpots.Count == 0 || major == null)
		{
			return;
		}
		bool near = false;
		Vector3 pos = major.moveCtrl.GetPosition();
		foreach (Transform spot in fishSpots)
		{
			if (spot != null && Vector3.Distance(spot.position, pos) <= fFishDistance)
			{
				near = true;
			}
		}
		// opens once on arriving; leaving and coming back opens it again
		if (near && !bNearSpot && Main.stateMgr.getCurrState() == GameStateManager.GameState.Normal)
		{
			major.moveCtrl.StopMoving();
			FightUIInterface.SetDiaoYuWndVisible(true);
		}
		bNearSpot = near;
	}

	//钓到的鱼: one roll of 0..99 against the rows' chances in turn; 0 when the fish got away
	public int CatchFish()
	{
		int roll = rand.Next(100);
		int sum = 0;
		foreach (OneFishData one in allFishData)
		{
			sum += one.proba;
			if (roll < sum)
			{
				Main.itemMgr.ObtainItem(one.itemId, 1);
				return one.itemId;
			}
		}
		return 0;
	}
}
