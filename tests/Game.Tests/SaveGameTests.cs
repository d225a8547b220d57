/*
 * Tests for saving through the running game. The constructor boots to the menu and finds the save
 * grid. NewGame starts the first scene from the menu, waits three seconds and forces the Normal
 * state. Tests then change state through the Main managers, save through the UI or the archive
 * manager, and check it after a restart, back at the title, or in the save list. SaveAudioTests
 * gives each test its own data folder, then checks volume clamping and persistence and how
 * language files are parsed.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Saves through the whole game (boot to the menu, then behind the licence gate), the autosave, audio and language.
public class SaveGameTests : HostTest
{
	/// <summary>
	/// Slot children of the save panel. Child 1 is the slot that writes save_1.sav.
	/// </summary>
	Transform saveGrid;

	public SaveGameTests()
	{
		BootToMenu();
		// Transform.Find is used because, unlike GameObject.Find, it also reaches inactive objects
		// such as the closed save panel.
		saveGrid = GameObject.Find("UI Root").transform.Find("SavePanel/CenterAnchor/MoveUI/SaveGridUI");
	}

	// behind the licence gate
	void NewGame()
	{
		GameObject.Find("EnterGameButtonPanel").GetComponent<MainMenu>().EnterStartGame();
		Run(3f);
		// The state is set directly rather than waited for, so the tests start in normal play.
		Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
	}

	HandleTreasureBox Box()
	{
		// A box with id 1 goes under the level's treasure-box node. EnterScene then registers it.
		// After loading, Box is called again so the restored open state can be read off the new
		// box.
		GameObject go = new GameObject("Box1", typeof(Animation));
		go.transform.parent = GameObject.Find("10_DesignLevel/LevelFunc/TreasureBox").transform;
		HandleTreasureBox box = go.AddComponent<HandleTreasureBox>();
		box.id = 1;
		Main.treasureBoxManager.EnterScene();
		return box;
	}

	[Fact]
	public void SavedFromTheSaveWindowAndLoadedBackAsItWas()
	{
		NewGame();
		Actor hero = Main.actorMgr.GetMajor();
		hero.moveCtrl.SetPosition(new Vector3(5, 0, 7));
		Main.itemMgr.ObtainItem(7001, 2);
		Main.itemMgr.ChangeMoney(30);
		// Read back rather than assumed, because the starting money is not fixed here.
		int money = Main.itemMgr.GetMoney();
		Main.actorMgr.ChangeFavorability(FavorabilityType.XiaWeiXue, 7);
		Main.SceneOpenMgr.SetOneSceneState("LinAn", "open", "");
		XinShouPromptWindow.isFirstLevelUp = true;
		Main.leveMgr.WXC.InitSaveData(new WuXianChiData { state = LevelState.finish, dataLst = new List<OneDiaoXiangData>() });
		Box().isOpen = true;
		// Captured to compare with the count after loading.
		int tasks = Main.taskMgr.getTaskData().curTaskLst.Count;
		// the hero's progress: a level, a martial art from a book and its move realised (on the starting points), a second inner power running, a potion on the bar, armour worn
		Main.actorMgr.AddExp(150, false, 0);
		foreach (int id in new[] { 5101, 5102, 7101, 2001, 1102 })
			Main.itemMgr.ObtainItem(id, 1);
		Assert.True(Main.actorMgr.UseItem(10100, 1102));
		Assert.True(Main.actorMgr.UseItem(10100, 5101));
		Assert.True(hero.skillCtrl.RealizeSkill(1102, 7101));
		Assert.True(Main.actorMgr.UseItem(10100, 5102));
		Assert.True(Main.actorMgr.SetCurNeiGong(10100, 5505));
		Main.actorMgr.AddItemShortcut(10100, 2001, 4);
		hero.attrCtrl.ChangeAttribute(AttributeType.HP, -100, true);
		hero.attrCtrl.ChangeMP(-30);
		int hp = hero.attrCtrl.GetAttribute(AttributeType.HP), mp = hero.attrCtrl.GetMP();
		// Captured after the armour is worn, so the loaded defence must include it.
		int defence = hero.attrCtrl.GetAttribute(AttributeType.WuLiFangYu);

		FightUIInterface.uiInterface.OpenSaveWindow();
		GameObject slot = saveGrid.GetChild(1).gameObject;
		// A double-click on slot 1 saves at once; the slot label then shows the scene's display
		// name.
		slot.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
		Assert.Equal(MiniMapConfig.GetChinaSceneName("TianRenJiaoZongTan"), slot.GetComponentInChildren<UILabel>().text);
		Assert.True(File.Exists(Path.Combine(saveFolder, "UserData/Save/save_1.sav")));
		Assert.Equal(GameStateManager.GameState.UI, Main.stateMgr.getCurrState());
		// the pop-up's button closes it and the backdrop it raised
		Assert.True(SaveGamePopWnd.IsOpenSaveGamePopWnd() && FightUIInterface.bgWindow.gameObject.activeSelf);
		SaveGamePopWnd.popWnd.gameObject.SendMessage("ClickSureBtn", SendMessageOptions.DontRequireReceiver);
		Assert.False(SaveGamePopWnd.IsOpenSaveGamePopWnd() || FightUIInterface.bgWindow.gameObject.activeSelf);
		// play time counts from the new game, not from the boot
		Assert.InRange(((ArchiveShowData)Main.archiveMgr.getArchiveShowDatas()[0]).gameTime, 2.9f, 3.5f);

		// loaded in a new process
		NewProcess();
		BootToMenu();
		Main.archiveMgr.Load(1);
		// Load only starts a scene change; the three-second run completes it.
		Assert.Equal(GameStateManager.GameState.ChangeScene, Main.stateMgr.getCurrState());
		Run(3f);
		Assert.Equal("TianRenJiaoZongTan", Application.loadedLevelName);
		hero = Main.actorMgr.GetMajor();
		Assert.Equal(new Vector3(5, 0, 7), hero.moveCtrl.GetPosition());
		Assert.Equal(2, Main.itemMgr.GetItem(7001).nNum);
		Assert.Equal(money, Main.itemMgr.GetMoney());
		Assert.Equal(7, Main.actorMgr.GetFavorability(FavorabilityType.XiaWeiXue));
		Assert.True(Main.SceneOpenMgr.GetOneSceneState("LinAn").state);
		Assert.True(XinShouPromptWindow.isFirstLevelUp);
		Assert.Equal(LevelState.finish, Main.leveMgr.WXC.GetSaveData().state);
		Main.leveMgr.WXC.InitSaveData(null);
		Assert.Equal(tasks, Main.taskMgr.getTaskData().curTaskLst.Count);
		Assert.True(Box().isOpen);
		Assert.Equal(2, hero.attrCtrl.GetAttribute(AttributeType.Level));
		Assert.Equal(50, hero.GetRoleStatus().nExp);
		Assert.Equal(1, hero.attrCtrl.GetAttribute(AttributeType.SkillPoint));
		Assert.Equal(new[] { hp, mp }, new[] { hero.attrCtrl.GetAttribute(AttributeType.HP), hero.attrCtrl.GetMP() });
		Assert.Equal(defence, hero.attrCtrl.GetAttribute(AttributeType.WuLiFangYu));
		Assert.True(hero.skillCtrl.IsSkillLearned(6101));
		Assert.NotNull(hero.skillCtrl.GetSkillStatus(1102));
		Assert.Equal(2, hero.skillCtrl.GetNeiGong().Count);
		Assert.Equal(5505, hero.skillCtrl.GetCurNeiGong().neiGongInfo.nID);
		// Same instance: the shortcut must point at the bag's item object, not a copy.
		Assert.Same(Main.itemMgr.GetItem(2001), hero.shortcutCtrl.GetShortcutList()[4].item);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void BackAtTheTitleThePartyIsGoneAndTheNextNewGameStartsWithAnEmptyBag()
	{
		NewGame();
		Main.itemMgr.ObtainItem(2001, 2);
		Main.itemMgr.ChangeMoney(30);
		GameObject hero = Main.actorMgr.GetMajor().GetObject();
		// left with the level-up's texts still queued over the hero
		Main.actorMgr.AddExp(150, false, 0);
		// Two seconds are allowed for the title scene to finish loading.
		Main.sceneMgr.LoadMainMenu(false);
		Run(2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Unity equality: the hero's old object must have been destroyed.
		Assert.True(hero == null);
		Assert.Empty(Main.actorMgr.GetMajorMinorActors());
		// the level-up text queued over the hero does not float up at the title
		Assert.DoesNotContain(GameObject.Find("LabelTweenUI").GetComponentsInChildren<UILabel>(),
			label => label.text.Contains(Localization.Localize("FightUIInterface-LevelUp0")));

		NewGame();
		// A second new game must not inherit the earlier bag or money.
		Assert.Empty(Main.itemMgr.GetAllItems());
		Assert.Equal(0, Main.itemMgr.GetMoney());
		Assert.True(Main.actorMgr.GetMajor().GetObject().activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void StoryPointAutosavesIntoSlotZeroAndContinueLoadsTheNewestSave()
	{
		// the shipped trigger table lists the quest's first part
		NewGame();
		ArchiveShowData auto = Main.archiveMgr.getAutoShowData();
		Assert.Equal(0, auto.index);
		Assert.Equal("TianRenJiaoZongTan", auto.sceneName);
		Assert.Equal("想想该往哪里去。", auto.taskDes[0]);
		Assert.Empty(Main.archiveMgr.getArchiveShowDatas());

		// after a restart, Continue takes the newest save
		Run(20f);
		// Twenty seconds in, slot 3 is newer than the autosave in slot 0. Init rereads the saves
		// from disk.
		float time = Main.archiveMgr.Save(3).gameTime;
		Main.archiveMgr.Init();
		Assert.True(Main.archiveMgr.AlreadyHaveSave());
		Main.archiveMgr.AutoContinueGame();
		Run(3f);
		// Continuing from slot 3 with time T, then playing 3 s, saves about T + 3. Loading the
		// autosave would give an earlier time.
		Assert.InRange(Main.archiveMgr.Save(4).gameTime, time + 2.9f, time + 3.5f);
	}

	[Fact]
	public void SavesListInIndexOrderSkipDamagedFilesAndForbiddenTimes()
	{
		// With no save triggers, no autosave appears in the list.
		StoryResManager.AutoTriggerData.allSaveTrigger.Clear();
		NewGame();
		Main.archiveMgr.Save(5);
		Main.archiveMgr.Save(2);
		// Saving slot 2 twice still lists one entry.
		Main.archiveMgr.Save(2);
		File.WriteAllText(Path.Combine(saveFolder, "UserData/Save/save_7.sav"), "not a save");
		Main.archiveMgr.setAllowFlag(false);
		// While saving is disallowed, Save returns null and writes nothing.
		Assert.Null(Main.archiveMgr.Save(1));
		Main.archiveMgr.Init();
		ArrayList list = Main.archiveMgr.getArchiveShowDatas();
		// Listed by index, 2 before 5, although 5 was saved first. The damaged save_7 is skipped
		// and its name is logged as an error.
		Assert.Equal(new[] { 2, 5 }, new[] { ((ArchiveShowData)list[0]).index, ((ArchiveShowData)list[1]).index });
		Assert.Contains(UnityHost.Errors, e => e.Contains("save_7.sav"));
		// Init restores the allow flag that was turned off above.
		Assert.True(Main.archiveMgr.saveAllowed());
		// no autosave and no 3rd save: nothing happens
		Main.archiveMgr.Load(0);
		Main.archiveMgr.Load(3);
		// Loading a missing slot leaves the state as it was.
		Assert.Equal(GameStateManager.GameState.Normal, Main.stateMgr.getCurrState());
	}

	[Fact]
	public void MusicPlaysOnceLoadedStoryMusicReplacesItAndHoverPlaysItsSound()
	{
		AudioSource music = Main.audioMgr.transform.Find("BackgroundAudio").GetComponent<AudioSource>();
		// a scene's music is the Sound bundle of its name
		Main.audioMgr.PlaySceneMusic("dakaijiemian_S");
		// Scene music does not start in the same frame; it plays after 0.1 s of frames.
		Assert.False(music.isPlaying);
		Run(0.1f);
		Assert.True(music.isPlaying);
		Main.audioMgr.PlayBackground("guanbijiemian_S");
		Run(0.1f);
		Assert.True(music.isPlaying);
		// The new background clip replaces the scene's own.
		Assert.NotSame(Main.assetMgr.queryNormalAsset("dakaijiemian_S", ABdataType.Sound), music.clip);
		Main.audioMgr.PlayBackground("none");
		Run(0.1f);
		Assert.False(music.isPlaying);
		// A talk that cannot be found reports zero length.
		Assert.Equal(0f, Main.audioMgr.PlayTalk("none", true));

		// hover sound of the model preview
		GameUISoundManage sound = new GameObject("Model").AddComponent<GameUISoundManage>();
		sound.trigger = GameUISoundManage.Trigger.OnMouseOver;
		sound.soundName = "shubiaoxiangying_S";
		sound.gameObject.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
		// UI sounds play through the NGUI Sound object's AudioSource.
		AudioSource ui = GameObject.Find("NGUI Sound").audio;
		Assert.Same(Main.assetMgr.queryConstAsset("shubiaoxiangying_S", ABdataType.Sound), ui.clip);
		// The clip is cleared so that any later sound would show. Un-hover and click must not
		// play, because the trigger is hover only.
		ui.clip = null;
		sound.gameObject.SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
		sound.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Assert.Null(ui.clip);
	}
}

// Volumes and task texts, each test with its own data folder.
public class SaveAudioTests : HostTest
{
	public SaveAudioTests()
	{
		// A fresh folder per test, so saved volumes start from defaults.
		Directory.CreateDirectory(saveFolder);
		UnityHost.SetDataFolder(saveFolder);
	}

	[Fact]
	public void VolumesAreClampedAndKeptAcrossARestart()
	{
		GameAudioManager audio = new GameObject("AudioMgrObj").AddComponent<GameAudioManager>();
		audio.Reset();
		Assert.Equal(1f, audio.getEffectVolume());
		// Two of these are out of range: 1.5 is kept as 1 and −1 as 0, as the second manager reads
		// back.
		audio.setEffectVolume(0.25f);
		audio.setAmbienceVolume(1.5f);
		audio.setTalkVolume(-1f);

		GameAudioManager again = new GameObject("AudioMgrObj").AddComponent<GameAudioManager>();
		again.Reset();
		Assert.Equal(0.25f, again.getEffectVolume());
		Assert.Equal(1f, again.getAmvienceVolume());
		Assert.Equal(0f, again.getTalkVolume());
		again.setAmbienceVolume(0.5f);
		// Looping sources take the ambience volume 0.5; the others read 0.
		foreach (AudioSource source in again.GetComponentsInChildren<AudioSource>())
			Assert.Equal(source.loop ? 0.5f : 0f, source.volume);
	}

	[Fact]
	public void LanguageTextsComeFromKeyValueLines()
	{
		LanguageManager lang = new LanguageManager();
		Assert.Equal("LiMing", lang.GetText("LiMing"));
		// Lines are split at "=" with the key and value trimmed. A line without "=" is skipped,
		// and a written \n becomes a newline.
		lang.LoadAnTxTEx("LiMing = dawn\nno equals sign\nnoNpc=no npc: \\nline2\n=x\n", "Task1");
		lang.LoadAnTxTEx("jin=near", "Task2");
		Assert.Equal("dawn", lang.GetText("LiMing"));
		Assert.Equal("no npc: \nline2", lang.GetText("noNpc"));
		// Loading under the same name "Task1" replaces that set. LiMing falls back to its own key,
		// while Task2's entry stays.
		lang.LoadAnTxTEx("noNpc=again", "Task1");
		Assert.Equal("LiMing", lang.GetText("LiMing"));
		Assert.Equal("again", lang.GetText("noNpc"));
		Assert.Equal("near", lang.GetText("jin"));
		// An unknown key returns the key itself; null returns an empty string.
		Assert.Equal("", lang.GetText(null));

		string shipped = File.ReadAllText(Path.Combine(RepoRoot(), "Assets/StreamingAssets/TaskInfo/UIWindowChinese.ABdata"));
		lang.LoadAnTxTEx(shipped, "UIWindowChinese");
		Assert.Equal("YeLvQing", lang.GetText("UIActorList-YeLvQing"));
	}
}
