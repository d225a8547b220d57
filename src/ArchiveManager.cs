using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

//存档管理: slot 0 is the autosave, manual saves have index 1 and up; one file "save_<index>.sav" each
//(a GameArchive), in the folder that setting.ini [Save] Folder names (relative to the user data folder,
//Application.persistentDataPath)
public class ArchiveManager
{
	private ArchiveShowData autoShowData;
	//手动存档, by index
	private ArrayList showDatas = new ArrayList();
	private bool allowSave = true;
	//play time: the loaded save's time plus the game time since it was loaded
	private float baseGameTime;
	private float startTime;

	//读取存档列表
	public void Init()
	{
		autoShowData = null;
		showDatas.Clear();
		allowSave = true;
		baseGameTime = 0;
		startTime = Time.time;
		string folder = GetSaveFolder();
		if (!Directory.Exists(folder))
		{
			return;
		}
		foreach (string file in Directory.GetFiles(folder, "save_*.sav"))
		{
			GameArchive archive = ReadArchive(file);
			if (archive == null || archive.showData == null)
			{
				continue;
			}
			if (archive.showData.index == 0)
			{
				autoShowData = archive.showData;
			}
			else
			{
				AddShowData(archive.showData);
			}
		}
	}

	public bool AlreadyHaveSave()
	{
		return autoShowData != null || showDatas.Count > 0;
	}

	//继续游戏: the newest save, auto or manual
	public void AutoContinueGame()
	{
		ArchiveShowData newest = autoShowData;
		foreach (ArchiveShowData one in showDatas)
		{
			if (newest == null || one.localTime > newest.localTime)
			{
				newest = one;
			}
		}
		if (newest != null)
		{
			LoadIndex(newest.index);
		}
	}

	//n = 0 the autosave, n >= 1 the n-th of getArchiveShowDatas
	public void Load(int n)
	{
		if (n == 0)
		{
			if (autoShowData != null)
			{
				LoadIndex(0);
			}
		}
		else if (n >= 1 && n <= showDatas.Count)
		{
			LoadIndex(((ArchiveShowData)showDatas[n - 1]).index);
		}
	}

	public ArrayList getArchiveShowDatas()
	{
		return showDatas;
	}

	public ArchiveShowData getAutoShowData()
	{
		return autoShowData;
	}

	public bool saveAllowed()
	{
		return allowSave;
	}

	public void setAllowFlag(bool flag)
	{
		allowSave = flag;
	}

	//存档到 index (0 = autosave): the state of every manager, written while the game state is Saving;
	//the save window's slot is refreshed. null when saving is not allowed now or the file can't be written
	public ArchiveShowData Save(int index)
	{
		if (!allowSave || index < 0)
		{
			return null;
		}
		GameStateManager.GameState oldState = Main.stateMgr.getCurrState();
		Main.stateMgr.setCurrState(GameStateManager.GameState.Saving);
		GameArchive archive;
		try
		{
			archive = CreateArchive(index);
			Directory.CreateDirectory(GetSaveFolder());
			using (FileStream fs = new FileStream(GetSavePath(index), FileMode.Create))
			{
				new BinaryFormatter().Serialize(fs, archive);
			}
		}
		catch (Exception e)
		{
			Debug.LogError("Save " + index + ": " + e.Message);
			return null;
		}
		finally
		{
			Main.stateMgr.setCurrState(oldState);
		}
		if (index == 0)
		{
			autoShowData = archive.showData;
		}
		else
		{
			AddShowData(archive.showData);
		}
		if (FightUIInterface.uiInterface != null)
		{
			FightUIInterface.FlushSaveGameData(index, archive.showData);
		}
		return archive.showData;
	}

	private GameArchive CreateArchive(int index)
	{
		GameArchive archive = new GameArchive();
		archive.showData = new ArchiveShowData();
		archive.showData.index = index;
		archive.showData.sceneName = Application.loadedLevelName;
		archive.showData.gameTime = GameTime();
		archive.showData.localTime = DateTime.Now;
		foreach (TaskSaveData sd in Main.taskMgr.GetCurTaskSave())
		{
			archive.showData.taskDes.Add(Main.languageMgr.GetText(sd.partMsg));
		}
		archive.items = Main.itemMgr.GetItemData();
		archive.tasks = Main.taskMgr.getTaskData();
		//no camera before the first scene entry
		if (Main.cameraMgr.GetMainCamera() != null)
		{
			archive.camera = Main.cameraMgr.getCameraData();
		}
		archive.sceneStates = new List<OneSceneState>(Main.SceneOpenMgr.GetSceneStateLst());
		archive.xinShou = Main.xinshouMgr.GetXinShouData();
		archive.treasureBoxes = Main.treasureBoxManager.CreateArchive();
		archive.wuXianChi = Main.leveMgr.WXC.GetSaveData();
		archive.luoYingZhen = Main.leveMgr.LYZ.GetSaveData();
		foreach (Actor actor in Main.actorMgr.GetMajorMinorActors())
		{
			PartyArchive one = new PartyArchive();
			one.id = actor.GetID();
			Transform trans = actor.moveCtrl.GetTransform();
			one.move = new MoveArchive()
			{
				posX = trans.position.x, posY = trans.position.y, posZ = trans.position.z,
				rotX = trans.rotation.x, rotY = trans.rotation.y, rotZ = trans.rotation.z, rotW = trans.rotation.w,
				eMoveType = actor.moveCtrl.GetMoveType()
			};
			one.equip = new EquipArchive();
			if (actor.equipCtrl != null)
			{
				actor.equipCtrl.CreateArchive(one.equip);
			}
			actor.attrCtrl.CreateArchive(one);
			actor.skillCtrl.CreateArchive(one);
			actor.shortcutCtrl.CreateArchive(one);
			actor.buffCtrl.CreateArchive(one);
			archive.party.Add(one);
		}
		foreach (FavorabilityType type in Enum.GetValues(typeof(FavorabilityType)))
		{
			if (Main.actorMgr.GetFavorability(type) != 0)
			{
				archive.favorability[type] = Main.actorMgr.GetFavorability(type);
			}
		}
		return archive;
	}

	//剧情自动存档: the task code calls this when a part starts; a part that the trigger table lists saves into slot 0
	public bool AutoSave(string taskid, string partid)
	{
		StorySaveTrigger table = StoryResManager.AutoTriggerData;
		if (table == null)
		{
			return false;
		}
		foreach (OneSaveTrigger one in table.allSaveTrigger)
		{
			if (one.taskid == taskid && one.partid == partid)
			{
				return Save(0) != null;
			}
		}
		return false;
	}

	//当前游戏时间 (seconds)
	private float GameTime()
	{
		return baseGameTime + Time.time - startTime;
	}

	//读档: every manager takes its part, then the saved scene is entered; the party comes back there
	private void LoadIndex(int index)
	{
		GameArchive archive = ReadArchive(GetSavePath(index));
		if (archive == null || archive.showData == null)
		{
			return;
		}
		baseGameTime = archive.showData.gameTime;
		startTime = Time.time;
		allowSave = true;
		Main.actorMgr.Init();
		foreach (DictionaryEntry de in archive.favorability)
		{
			Main.actorMgr.ChangeFavorability((FavorabilityType)de.Key, (int)de.Value);
		}
		Main.sceneMgr.Clear();
		Main.SceneOpenMgr.SetSceneLst(archive.sceneStates);
		Main.itemMgr.LoadArchive(archive.items);
		Main.taskMgr.setTaskData(archive.tasks);
		Main.cameraMgr.setCameraData(archive.camera);
		Main.xinshouMgr.SetPassingXinShouData(archive.xinShou);
		Main.treasureBoxManager.LoadArchive(archive.treasureBoxes);
		Main.leveMgr.WXC.InitSaveData(archive.wuXianChi);
		Main.leveMgr.LYZ.SetSaveData(archive.luoYingZhen);
		Main.sceneMgr.LoadScene(archive.showData.sceneName, string.Empty, true);
		Main.sceneMgr.StartCoroutine(RestoreParty(archive.showData.sceneName, archive.party));
	}

	//once the scene is entered (the hero made anew): the companions join, everyone stands, is dressed and
	//has learned as saved, with the bar, lasting buffs, attributes, HP and MP as saved
	private IEnumerator RestoreParty(string sceneName, List<PartyArchive> party)
	{
		while (Application.loadedLevelName != sceneName || Main.actorMgr.GetMajor() == null
			|| Main.stateMgr.getCurrState() == GameStateManager.GameState.ChangeScene)
		{
			yield return null;
		}
		foreach (PartyArchive one in party)
		{
			Actor actor = PartyActor(one.id);
			if (actor == null)
			{
				Main.actorMgr.DisplayActor(one.id);
				actor = PartyActor(one.id);
			}
			if (actor == null)
			{
				continue;
			}
			actor.moveCtrl.SetPosition(new Vector3(one.move.posX, one.move.posY, one.move.posZ));
			actor.moveCtrl.SetAngle(new Quaternion(one.move.rotX, one.move.rotY, one.move.rotZ, one.move.rotW).eulerAngles);
			if (actor.equipCtrl != null)
			{
				actor.equipCtrl.LoadArchive(one.equip);
			}
			actor.skillCtrl.LoadArchive(one);
			actor.shortcutCtrl.LoadArchive(one);
			actor.buffCtrl.LoadArchive(one);
			actor.attrCtrl.LoadArchive(one);
		}
		Main.bUpdateUI = true;
	}

	private Actor PartyActor(int id)
	{
		foreach (Actor actor in Main.actorMgr.GetMajorMinorActors())
		{
			if (actor.GetID() == id)
			{
				return actor;
			}
		}
		return null;
	}

	//keeps showDatas in index order; a save to an existing index replaces it
	private void AddShowData(ArchiveShowData data)
	{
		for (int i = 0; i < showDatas.Count; i++)
		{
			ArchiveShowData one = (ArchiveShowData)showDatas[i];
			if (one.index == data.index)
			{
				showDatas[i] = data;
				return;
			}
			if (one.index > data.index)
			{
				showDatas.Insert(i, data);
				return;
			}
		}
		showDatas.Add(data);
	}

	private GameArchive ReadArchive(string file)
	{
		if (!File.Exists(file))
		{
			return null;
		}
		try
		{
			using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
			{
				return new BinaryFormatter().Deserialize(fs) as GameArchive;
			}
		}
		catch (Exception e)
		{
			Debug.LogError("Bad save " + file + ": " + e.Message);
			return null;
		}
	}

	private string GetSavePath(int index)
	{
		return GetSaveFolder() + "/save_" + index + ".sav";
	}

	private string GetSaveFolder()
	{
		string folder = new IniHelper(Application.dataPath + "/setting.ini").IniReadValue("Save", "Folder");
		if (folder.Length == 0)
		{
			folder = "UserData/Save";
		}
		return Path.IsPathRooted(folder) ? folder : Application.persistentDataPath + "/" + folder;
	}
}
