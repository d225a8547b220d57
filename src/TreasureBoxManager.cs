using UnityEngine;
using System.Collections;

//宝箱管理: the Box table; the chests of the level ("10_DesignLevel/LevelFunc/TreasureBox" children), whose
//states are kept per scene when the party leaves and go into the save; per scene whether a task has
//shown (state 1) or hidden (0) its chests
public class TreasureBoxManager
{
	public static TreasureData treasureData;

	//场景名 -> Hashtable(id -> TreasureBoxArchive) of the scenes seen
	private Hashtable sceneBoxes = new Hashtable();
	//场景名 -> isTask of that scene's chests
	private Hashtable sceneTaskStates = new Hashtable();
	private string currScene;
	private ArrayList liveBoxes = new ArrayList();

	public static OneTreasureData GetTreasureById(int id)
	{
		if (treasureData == null)
		{
			return null;
		}
		foreach (OneTreasureData one in treasureData.allTreasureData)
		{
			if (one.id == id)
			{
				return one;
			}
		}
		return null;
	}

	public void Init()
	{
		sceneBoxes.Clear();
		sceneTaskStates.Clear();
		liveBoxes.Clear();
		currScene = null;
	}

	//the chests of the scene left are kept; this scene's chests get their kept or saved state
	public void EnterScene()
	{
		KeepLiveBoxes();
		liveBoxes.Clear();
		currScene = Application.loadedLevelName;
		Hashtable kept = (Hashtable)sceneBoxes[currScene];
		foreach (HandleTreasureBox box in GameObject.Find("10_DesignLevel/LevelFunc/TreasureBox").GetComponentsInChildren<HandleTreasureBox>(true))
		{
			if (sceneTaskStates.Contains(currScene))
			{
				box.isTask = (bool)sceneTaskStates[currScene];
			}
			box.Init();
			if (kept != null && kept.Contains(box.id))
			{
				box.SetBoxData((TreasureBoxArchive)kept[box.id]);
			}
			liveBoxes.Add(box);
		}
	}

	public void SetTreasureBoxTaskState(string sceneName, int state)
	{
		bool isTask = state == 0;
		sceneTaskStates[sceneName] = isTask;
		Hashtable kept = (Hashtable)sceneBoxes[sceneName];
		if (kept != null)
		{
			foreach (TreasureBoxArchive one in kept.Values)
			{
				one.isTask = isTask;
			}
		}
		if (sceneName == currScene)
		{
			foreach (HandleTreasureBox box in liveBoxes)
			{
				box.SetBoxData(new TreasureBoxArchive() { id = box.id, isOpen = box.isOpen, isTask = isTask });
			}
		}
	}

	//存档: [0] scene -> Hashtable(id -> TreasureBoxArchive), [1] scene -> isTask
	public ArrayList CreateArchive()
	{
		KeepLiveBoxes();
		return new ArrayList() { new Hashtable(sceneBoxes), new Hashtable(sceneTaskStates) };
	}

	//读档: the scene left now keeps nothing; the next EnterScene applies the loaded states
	public void LoadArchive(ArrayList data)
	{
		Init();
		if (data != null)
		{
			sceneBoxes = new Hashtable((Hashtable)data[0]);
			sceneTaskStates = new Hashtable((Hashtable)data[1]);
		}
	}

	//the live chests' states (also after the level is gone: they are read from the components' fields)
	private void KeepLiveBoxes()
	{
		if (currScene == null)
		{
			return;
		}
		Hashtable kept = (Hashtable)sceneBoxes[currScene];
		if (kept == null)
		{
			kept = new Hashtable();
			sceneBoxes[currScene] = kept;
		}
		foreach (HandleTreasureBox box in liveBoxes)
		{
			kept[box.id] = box.CreateBoxArchive();
		}
	}
}
