using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// Save and load, settings, game state, audio and language (issue 8). Each test has its own data folder.
public class SaveTests : HostTest
{
	public SaveTests()
	{
		Directory.CreateDirectory(saveFolder);
		UnityHost.SetDataFolder(saveFolder);
	}

	string IniPath { get { return Path.Combine(saveFolder, "setting.ini"); } }

	static void EnterLevel(string name)
	{
		Application.LoadLevel(name);
		UnityHost.RunFrame();
	}

	static ArchiveManager NewArchiveManager()
	{
		ArchiveManager mgr = new ArchiveManager();
		mgr.Init();
		return mgr;
	}

	[Fact]
	public void SaveIsReadBackAfterRestartAndLoadGoesOnFromItsPlayTime()
	{
		File.WriteAllText(IniPath, "[Save]\nFolder=MySaves\n");
		EnterLevel("SuZhou");
		ArchiveManager mgr = NewArchiveManager();
		Assert.False(mgr.AlreadyHaveSave());
		Run(90);
		ArchiveShowData saved = mgr.Save(1);
		Assert.True(File.Exists(Path.Combine(saveFolder, "MySaves", "save_1.sav")));

		ArchiveManager again = NewArchiveManager();
		Assert.True(again.AlreadyHaveSave());
		Assert.Null(again.getAutoShowData());
		ArchiveShowData read = (ArchiveShowData)Assert.Single(again.getArchiveShowDatas());
		Assert.Equal(1, read.index);
		Assert.Equal("SuZhou", read.sceneName);
		Assert.Equal(saved.gameTime, read.gameTime);
		Assert.Equal(saved.localTime, read.localTime);
		Assert.InRange(read.gameTime, 89.9f, 90.2f);

		again.Load(1);
		Run(10);
		Assert.InRange(again.Save(2).gameTime, saved.gameTime + 9.9f, saved.gameTime + 10.2f);
	}

	[Fact]
	public void AutosaveIsSlotZeroAndContinueLoadsTheNewestSave()
	{
		ArchiveManager mgr = NewArchiveManager();
		Run(50);
		mgr.Save(3);
		Run(50);
		ArchiveShowData auto = mgr.Save(0);
		Assert.Same(auto, mgr.getAutoShowData());
		Assert.Single(mgr.getArchiveShowDatas());

		ArchiveManager again = NewArchiveManager();
		Assert.Equal(0, again.getAutoShowData().index);
		again.AutoContinueGame();
		Assert.InRange(again.Save(4).gameTime, 99.9f, 100.2f);
	}

	[Fact]
	public void LoadCountsManualSavesInIndexOrder()
	{
		ArchiveManager mgr = NewArchiveManager();
		Run(20);
		mgr.Save(5);
		Run(20);
		mgr.Save(2);
		mgr.Save(2);
		ArrayList list = mgr.getArchiveShowDatas();
		Assert.Equal(2, list.Count);
		Assert.Equal(2, ((ArchiveShowData)list[0]).index);
		Assert.Equal(5, ((ArchiveShowData)list[1]).index);

		ArchiveManager again = NewArchiveManager();
		again.Load(2);
		Assert.InRange(again.Save(6).gameTime, 19.9f, 20.2f);
	}

	[Fact]
	public void LoadOfAMissingSlotChangesNothing()
	{
		ArchiveManager mgr = NewArchiveManager();
		Run(30);
		mgr.Save(1);
		ArchiveManager again = NewArchiveManager();
		again.Load(0);
		again.Load(2);
		again.Load(-1);
		Assert.InRange(again.Save(3).gameTime, 0f, 0.1f);
	}

	[Fact]
	public void StoryTriggersAutosaveOnlyAtListedParts()
	{
		WWW www = new WWW("file://" + RepoRoot() + "/Assets/StreamingAssets/DataFolder/SaveTrigger.assetbundle");
		StorySaveTrigger table = (StorySaveTrigger)www.assetBundle.mainAsset;
		table.allSaveTrigger.Add(new OneSaveTrigger { taskid = "101", partid = "2" });
		StoryResManager.AutoTriggerData = table;
		ArchiveManager mgr = NewArchiveManager();
		Assert.False(mgr.AutoSave("101", "1"));
		Assert.Null(mgr.getAutoShowData());
		Assert.True(mgr.AutoSave("101", "2"));
		Assert.Equal(0, mgr.getAutoShowData().index);
		mgr.setAllowFlag(false);
		Assert.False(mgr.AutoSave("101", "2"));
		StoryResManager.AutoTriggerData = null;
	}

	[Fact]
	public void NoSaveWhileSavingIsForbidden()
	{
		ArchiveManager mgr = NewArchiveManager();
		Assert.True(mgr.saveAllowed());
		mgr.setAllowFlag(false);
		Assert.Null(mgr.Save(1));
		Assert.Null(mgr.Save(0));
		Assert.False(mgr.AlreadyHaveSave());
		mgr.setAllowFlag(true);
		Assert.NotNull(mgr.Save(1));
	}

	[Fact]
	public void ADamagedSaveFileIsSkipped()
	{
		ArchiveManager mgr = NewArchiveManager();
		mgr.Save(1);
		File.WriteAllText(Path.Combine(saveFolder, "UserData", "Save", "save_7.sav"), "not a save");
		ArchiveManager again = NewArchiveManager();
		Assert.Equal(1, ((ArchiveShowData)Assert.Single(again.getArchiveShowDatas())).index);
		Assert.NotEmpty(UnityHost.Errors);
	}

	[Fact]
	public void SettingsSurviveANewSettingManager()
	{
		File.WriteAllText(IniPath, "; server\n[Server]\nIP=127.0.0.1\nPort=7086\n");
		GameSettingManager settings = new GameSettingManager();
		settings.Init();
		Assert.Equal(0, settings.getCurrQuality());
		Assert.Equal(new ArrayList { 0, 0 }, settings.getResolution());
		settings.setCurrQuality(2);
		settings.setResolution(1600, 900);

		GameSettingManager again = new GameSettingManager();
		again.Init();
		Assert.Equal(2, again.getCurrQuality());
		Assert.Equal(new ArrayList { 1600, 900 }, again.getResolution());
		Assert.Equal(1600, Screen.width);
		IniHelper ini = new IniHelper(IniPath);
		Assert.Equal("7086", ini.IniReadValue("Server", "Port"));
		Assert.StartsWith("; server", File.ReadAllText(IniPath));
	}

	[Fact]
	public void IniWritesReplaceOrAddKeysInTheirSection()
	{
		File.WriteAllText(IniPath, "[A]\nx=1\n\n[B]\ny=2\n");
		IniHelper ini = new IniHelper(IniPath);
		ini.IniWriteValue("A", "x", "3");
		ini.IniWriteValue("A", "z", "4");
		ini.IniWriteValue("C", "x", "5");
		Assert.Equal("3", ini.IniReadValue("A", "x"));
		Assert.Equal("4", ini.IniReadValue("A", "z"));
		Assert.Equal("2", ini.IniReadValue("B", "y"));
		Assert.Equal("5", ini.IniReadValue("C", "x"));
		Assert.Equal("", ini.IniReadValue("B", "x"));
		Assert.Equal("[A]\nx=3\nz=4\n\n[B]\ny=2\n\n[C]\nx=5\n", File.ReadAllText(IniPath).Replace("\r", ""));
		Assert.Equal("", new IniHelper(Path.Combine(saveFolder, "none.ini")).IniReadValue("A", "x"));
	}

	[Fact]
	public void VolumesAreClampedAndKeptAcrossARestart()
	{
		GameAudioManager audio = new GameObject("AudioMgrObj").AddComponent<GameAudioManager>();
		audio.Reset();
		Assert.Equal(1f, audio.getEffectVolume());
		audio.setEffectVolume(0.25f);
		audio.setAmbienceVolume(1.5f);
		audio.setTalkVolume(-1f);

		GameAudioManager again = new GameObject("AudioMgrObj").AddComponent<GameAudioManager>();
		again.Reset();
		Assert.Equal(0.25f, again.getEffectVolume());
		Assert.Equal(1f, again.getAmvienceVolume());
		Assert.Equal(0f, again.getTalkVolume());
		again.setAmbienceVolume(0.5f);
		foreach (AudioSource source in again.GetComponentsInChildren<AudioSource>())
			Assert.Equal(source.loop ? 0.5f : 0f, source.volume);
	}

	[Fact]
	public void LanguageTextsComeFromKeyValueLines()
	{
		LanguageManager lang = new LanguageManager();
		Assert.Equal("LiMing", lang.GetText("LiMing"));
		lang.LoadAnTxTEx("LiMing = dawn\nno equals sign\nnoNpc=no npc: \\nline2\n=x\n", "Task1");
		lang.LoadAnTxTEx("jin=near", "Task2");
		Assert.Equal("dawn", lang.GetText("LiMing"));
		Assert.Equal("no npc: \nline2", lang.GetText("noNpc"));
		lang.LoadAnTxTEx("noNpc=again", "Task1");
		Assert.Equal("LiMing", lang.GetText("LiMing"));
		Assert.Equal("again", lang.GetText("noNpc"));
		Assert.Equal("near", lang.GetText("jin"));
		Assert.Equal("", lang.GetText(null));

		string shipped = File.ReadAllText(Path.Combine(RepoRoot(), "Assets/StreamingAssets/TaskInfo/UIWindowChinese.ABdata"));
		lang.LoadAnTxTEx(shipped, "UIWindowChinese");
		Assert.Equal("YeLvQing", lang.GetText("UIActorList-YeLvQing"));
	}

	[Fact]
	public void GameStateStartsInInitAndChanges()
	{
		GameStateManager state = new GameObject("MainObject").AddComponent<GameStateManager>();
		Assert.Equal(GameStateManager.GameState.Init, state.getCurrState());
		state.setCurrState(GameStateManager.GameState.Saving);
		Assert.Equal(GameStateManager.GameState.Saving, state.getCurrState());
		Assert.Equal(5, (int)InputSetGameWindowType.Set);
	}

	[Fact]
	public void TreasureRowsAreFoundById()
	{
		TreasureBoxManager.treasureData = null;
		Assert.Null(TreasureBoxManager.GetTreasureById(1));
		TreasureData data = ScriptableObject.CreateInstance<TreasureData>();
		data.allTreasureData.Add(new OneTreasureData { id = 1 });
		data.allTreasureData.Add(new OneTreasureData { id = 2, mostMoney = 9 });
		TreasureBoxManager.treasureData = data;
		Assert.Equal(9, TreasureBoxManager.GetTreasureById(2).mostMoney);
		Assert.Null(TreasureBoxManager.GetTreasureById(3));
	}

	class SetPanel : MonoBehaviour
	{
		public int calls;
		void SliderSetCurrHuaZhiPos() { calls++; }
	}

	[Fact]
	public void QualitySliderStopsAtTheButtonPositions()
	{
		SliderReceiveEvent ev = null;
		UISlider slider = null;
		SetPanel panel = null;
		UnityHost.SetUp(() =>
		{
			GameObject root = new GameObject("SystemUI");
			panel = new GameObject("SystemSetPanel").AddComponent<SetPanel>();
			panel.transform.parent = root.transform;
			GameObject grid = new GameObject("HuaZhiBtnGrid");
			grid.transform.parent = root.transform;
			for (int i = 0; i < 4; i++)
				new GameObject("HuaZhiButton" + i).transform.parent = grid.transform;
			GameObject go = new GameObject("Slider");
			go.transform.parent = root.transform;
			slider = go.AddComponent<UISlider>();
			ev = go.AddComponent<SliderReceiveEvent>();
		});
		ev.SetScrollValuePoint(2);
		Assert.Equal(2f / 3f, slider.sliderValue, 4);
		Assert.Equal(0, panel.calls);
		slider.sliderValue = 0.9f;
		Assert.Equal(1f, slider.sliderValue);
		Assert.Equal(3, ev.currPosition);
		Assert.Equal(1, panel.calls);
		ev.SetScrollValuePoint(7);
		Assert.Equal(3, ev.currPosition);
	}

	[Fact]
	public void SystemTabShowsTheChosenButtonPressed()
	{
		SystemButtonStateSet set = null;
		UIImageButton[] btns = new UIImageButton[3];
		UnityHost.SetUp(() =>
		{
			set = new GameObject("LeftButtonGrid").AddComponent<SystemButtonStateSet>();
			for (int i = 0; i < 3; i++)
			{
				GameObject tab = new GameObject("LeftButton" + (i + 1));
				tab.transform.parent = set.transform;
				tab.AddComponent<BoxCollider>();
				new GameObject("Background").AddComponent<UISprite>().transform.parent = tab.transform;
				btns[i] = tab.AddComponent<UIImageButton>();
				btns[i].normalSprite = "n";
				btns[i].pressedSprite = "p";
			}
		});
		set.OnClickSelectedSystem(btns[2].gameObject);
		Assert.Equal(new[] { "n", "n", "p" }, System.Array.ConvertAll(btns, b => b.target.spriteName));
		Assert.False(btns[2].enabled);
		set.ClearData();
		Assert.True(System.Array.TrueForAll(btns, b => b.enabled && b.target.spriteName == "n"));
		set.SetBoxEnabled(false, btns[0].gameObject);
		Assert.False(btns[0].GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void CheatItemInputsGiveTheItemIdAndCount()
	{
		CheatItemAndSkillSetManage cheat = null;
		UIInput id = null, num = null;
		UnityHost.SetUp(() =>
		{
			cheat = new GameObject("ItemUI").AddComponent<CheatItemAndSkillSetManage>();
			id = new GameObject("SkillInput").AddComponent<UIInput>();
			num = new GameObject("SkillNumInput").AddComponent<UIInput>();
			id.transform.parent = cheat.transform;
			num.transform.parent = cheat.transform;
		});
		cheat.InitAwake();
		Assert.Equal(0, cheat.GetItemID());
		Assert.Equal(1, cheat.GetItemNum());
		id.text = "11100";
		num.text = "3";
		Assert.Equal(11100, cheat.GetItemID());
		Assert.Equal(3, cheat.GetItemNum());
		num.text = "-3";
		Assert.Equal(0, cheat.GetItemNum());
	}
}
