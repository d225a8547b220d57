using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// Settings, game state and the system menu; saves, audio and language are in SaveGameTests.cs. Each test has its own data folder (the menu's test a copy of Assets/).
public class SaveTests : HostTest
{
	public SaveTests()
	{
		Directory.CreateDirectory(saveFolder);
		UnityHost.SetDataFolder(saveFolder);
	}

	string IniPath { get { return Path.Combine(saveFolder, "setting.ini"); } }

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

	static Transform UI(string path) { return GameObject.Find("UI Root").transform.Find(path); }

	static bool Pressed(int tab) { return !UI("SystemUI/SystemSetPanel/Left/LeftButtonGrid/LeftButton" + tab).GetComponent<UIImageButton>().enabled; }

	// A click on a window's tab, and whether the window it opens is up.
	static bool Tab(string window, int tab, string opens)
	{
		UI(window + "/PublicBG/UITitleAnchor/UITitle/Title" + tab + "/Image Button").gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return UI(opens).gameObject.activeSelf && !UI(window).gameObject.activeSelf;
	}

	static void Load(int slot)
	{
		Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
		FightUIInterface.uiInterface.OpenReadWindow();
		Assert.True(UI("ReadPanel").gameObject.activeSelf);
		Transform save = UI("ReadPanel/CenterAnchor/MoveUI/SaveGridUI/SaveGrid" + slot);
		Assert.True(save.gameObject.activeSelf);
		Assert.Equal(MiniMapConfig.GetChinaSceneName("TianRenJiaoZongTan"), save.Find("Label").GetComponent<UILabel>().text);
		save.gameObject.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
		Run(3f);
	}

	[Fact]
	public void SystemMenuTabsSaveLoadEachSlotAndSetSlidersThatPersist()
	{
		// its data folder a copy of the shipped one, so the settings are written to its own setting.ini
		string assets = Path.Combine(RepoRoot(), "Assets");
		foreach (string file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(saveFolder, Path.GetRelativePath(assets, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		BootToMenu();
		GameObject.Find("EnterGameButtonPanel").GetComponent<MainMenu>().EnterStartGame();
		// the opening quest put off (its second option)
		Run(7f);
		GameObject later = GameObject.Find("TalkPanel/TalkOption/TalkOpt1/NormalBG");
		UIEventListener.Get(later).onClick(later);
		Run(1f);
		// the tabs: from the bag, Title0 opens the attributes, whose Title1 brings the bag back, whose Title4 opens the tasks
		Press(KeyCode.F2);
		Assert.True(Tab("BagPanel", 0, "AttributePanel") && Tab("AttributePanel", 1, "BagPanel") && Tab("BagPanel", 4, "TaskPanel"));
		Press(KeyCode.F5);
		Press(KeyCode.F6);
		Assert.True(UI("SystemTitlePanel").gameObject.activeSelf);
		// its rows: save, load, settings, activation, back to the title, quit
		Assert.Equal(6, UI("SystemTitlePanel/TitleGrid").childCount);
		UI("SystemTitlePanel/TitleGrid/TitleButton0").gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		FightUIInterface hub = FightUIInterface.uiInterface;
		Assert.True(UI("SavePanel").gameObject.activeSelf);
		// three saves beside the autosave, the third on the save window's second page (the wheel)
		Transform saves = UI("SavePanel/CenterAnchor/MoveUI/SaveGridUI");
		Main.itemMgr.ChangeMoney(10);
		saves.GetChild(1).gameObject.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
		Main.itemMgr.ChangeMoney(20);
		saves.GetChild(2).gameObject.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
		Main.itemMgr.ChangeMoney(30);
		Run(1f);
		saves.GetChild(2).gameObject.SendMessage("OnScroll", -0.1f, SendMessageOptions.DontRequireReceiver);
		saves.GetChild(2).gameObject.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
		Assert.NotNull(Main.archiveMgr.getAutoShowData());
		hub.CloseSaveWindow();
		// the load tab lists the saves and loads the one double-clicked
		Load(1);
		Assert.Equal(10, Main.itemMgr.GetMoney());
		Load(2);
		Assert.Equal(30, Main.itemMgr.GetMoney());
		Load(3);
		Assert.Equal(60, Main.itemMgr.GetMoney());

		// settings (the file of this test's own folder): the volume sliders apply and are written, the quality slider stops at its buttons
		Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
		hub.OpenSystemSetWindow();
		UIImageButton setTab = UI("SystemUI/SystemSetPanel/PublicBG/UITitleAnchor/UITitle/Title5/Image Button").GetComponent<UIImageButton>();
		Assert.True(Pressed(3) && !Pressed(1) && !setTab.enabled);
		UI("SystemUI/SystemSetPanel/MusicSet1/YinXiaoSlider").GetComponent<UISlider>().sliderValue = 0.3f;
		Assert.Equal(0.3f, Main.audioMgr.getAmvienceVolume());
		Assert.Equal("0.3", new IniHelper(IniPath).IniReadValue("Sound", "Ambience"));
		UISlider quality = UI("SystemUI/SystemSetPanel/Slider").GetComponent<UISlider>();
		SliderReceiveEvent ev = quality.GetComponent<SliderReceiveEvent>();
		quality.sliderValue = 0.9f;
		Assert.Equal(1f, quality.sliderValue);
		Assert.Equal(3, ev.currPosition);
		ev.SetScrollValuePoint(7);
		Assert.Equal(3, ev.currPosition);
		// the resolution list: the display's sizes from 1024x768, the saved (desktop) one selected; a pick, and a quality confirmed
		// (the message of the window's confirm button), apply and are written
		UIPopupList sizes = UI("SystemUI/SystemSetPanel/FenBianLvList").GetComponent<UIPopupList>();
		Assert.Equal(new[] { "1024*768", "1280*1024", "1366*768", "1600*900", "1920*1080" }, sizes.items);
		Assert.Equal("1920*1080", sizes.selection);
		sizes.selection = "1600*900";
		quality.sliderValue = 0.6f;
		GameObject.Find("SystemSetPanel").SendMessage("SureSetHuaZhi", SendMessageOptions.DontRequireReceiver);
		Assert.Equal(new[] { 1600, 900, 2 }, new[] { Screen.width, Screen.height, QualitySettings.GetQualityLevel() });
		IniHelper ini = new IniHelper(IniPath);
		Assert.Equal(new[] { "1600", "900", "2" }, new[] { ini.IniReadValue("Video", "Width"), ini.IniReadValue("Video", "Height"), ini.IniReadValue("Video", "Quality") });
		hub.CloseSystemSetWindow();
		Assert.True(setTab.enabled);
		Assert.True(UnityHost.Errors.Count == 0, string.Join("\n", UnityHost.Errors));

		// a new process starts at the saved size and quality
		NewProcess();
		UnityHost.SetDataFolder(saveFolder);
		BootToMenu();
		Assert.Equal(new[] { 1600, 900, 2 }, new[] { Screen.width, Screen.height, QualitySettings.GetQualityLevel() });
		Assert.Equal("1600*900", UI("SystemUI/SystemSetPanel/FenBianLvList").GetComponent<UIPopupList>().selection);
		// the settings from the menu, their tab pressed; closing them brings the menu back
		FightUIInterface.uiInterface.OpenSystemSetWindow();
		Assert.True(UI("SystemUI/SystemSetPanel").gameObject.activeSelf && Pressed(3));
		FightUIInterface.uiInterface.CloseSystemSetWindow();
		Assert.True(UI("EnterGameButtonPanel").gameObject.activeSelf);
		Assert.True(UnityHost.Errors.Count == 0, string.Join("\n", UnityHost.Errors));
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
