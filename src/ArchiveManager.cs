using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

//存档管理: slot 0 is the autosave, manual saves have index 1 and up; one file "save_<index>.sav" each,
//in the folder that setting.ini [Save] Folder names (relative to the data folder)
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

	//存档到 index (0 = autosave); null when saving is not allowed now or the file can't be written
	public ArchiveShowData Save(int index)
	{
		if (!allowSave || index < 0)
		{
			return null;
		}
		GameArchive archive = new GameArchive();
		archive.showData = new ArchiveShowData();
		archive.showData.index = index;
		archive.showData.sceneName = Application.loadedLevelName;
		archive.showData.gameTime = GameTime();
		archive.showData.localTime = DateTime.Now;
		string folder = GetSaveFolder();
		try
		{
			Directory.CreateDirectory(folder);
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
		if (index == 0)
		{
			autoShowData = archive.showData;
		}
		else
		{
			AddShowData(archive.showData);
		}
		return archive.showData;
	}

	//当前游戏时间 (seconds)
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

	private float GameTime()
	{
		return baseGameTime + Time.time - startTime;
	}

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
		return Path.IsPathRooted(folder) ? folder : Application.dataPath + "/" + folder;
	}
}
