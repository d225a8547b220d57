// The host's part: sets the data folder, builds what a scene would hold and runs frames under the engine stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
	static int Main(string[] args)
	{
		UnityHost.SetDataFolder(Path.Combine(RepoRoot(), "Assets"));
		if (args.Length > 0 && args[0] == "preview")
			return Preview();
		return Game();
	}

	// The scene children that the boot path binds by scanning a panel's children ("Name#N": N of them, Name0 to Name{N-1}).
	static readonly string[] s_sceneParts = {
		"PopUpWindow/PopupWindow", "PopUpWindow/WindowMsg", "PopUpWindow/BGSprite", "ShopAlert/ShopBuyAlert", "ShopAlert/ShopSellAlert",
		"MainPanel/MajorInfo/HeroLifeUIAnchor", "MainPanel/MajorInfo/RedLabel", "MainPanel/MajorInfo/YellowLabel", "MainPanel/MajorInfo/UIBtn",
		"MainPanel/MajorInfo/ItemContainer", "MainPanel/MajorInfo/HeroHeadSprite", "MainPanel/MajorInfo/PlayerRedSlider",
		"MainPanel/MajorInfo/PlayerBuleSlider", "MainPanel/MajorInfo/PlayerSkillSlider", "MainPanel/MajorInfo/BuffGrid/OneBuffUI#8",
		"MainPanel/MajorInfo/NeiGongUI", "MainPanel/MajorInfo/LevelLabel", "MainPanel/MajorInfo/PlayerEXP",
		"MainPanel/MajorInfo/ItemContainer/ShortcutSlotObj#" + ShortcutController.s_nShortcutNum + "/ItemNumberGrid/ImgNum#2",
		// a teammate's panel (its parts bound by name) and an enemy's panel, each with buff icons
		"MainPanel/TeammateTable/TeammateUI#4/BuffGrid/OneBuffUI#4", "MainPanel/EnemyGrid/EnemyInfo#" + ActorManager.s_nMaxBossStatus + "/BuffGrid/OneBuffUI#4",
		"MainPanel/TeammateTable/TeammateUI#4/RedSlider", "MainPanel/TeammateTable/TeammateUI#4/TeammateName", "MainPanel/TeammateTable/TeammateUI#4/TeammateHead",
		"MainPanel/TeammateTable/TeammateUI#4/NeiGongUI", "MainPanel/TeammateTable/TeammateUI#4/LevelLabel",
		"TalkPanel/BGSprite (dh_1)", "TalkPanel/NPCname", "TalkPanel/BigHeadImage", "TalkPanel/NPCTalk",
		"TalkPanel/TalkOption/TalkOpt0/NormalBG", "TalkPanel/TalkOption/TalkOpt0/MyTalkLabel",
		"TalkPanel/TalkOption/TalkOpt1/NormalBG", "TalkPanel/TalkOption/TalkOpt1/MyTalkLabel",
		"AttributePanel/3DRoleModel", "AttributePanel/NeiGongWindow/NeiGongChilds/NeiGongList/NeiGongChild#4", "AttributePanel/HP", "AttributePanel/MP",
		"AttributePanel/ZY", "AttributePanel/FontRoleNameSprite", "AttributePanel/RoleLevelLabel", "AttributePanel/NeiGongButton", "AttributePanel/NeiLabel",
		"AttributePanel/Class2Attribute", "AttributePanel/AttributeUIList/Attribute#9/AttributeLabel", "AttributePanel/RightAttributeUIList/Attribute#12/AttributeLabel",
		// the bag: name, level, model, attribute rows (a 12-letter prefix), item slots (35 a page, 5 spare), equipment slots (body part N+1)
		"BagPanel/FontRoleNameSprite", "BagPanel/RoleLevelLabel", "BagPanel/3DRoleModel",
		"BagPanel/AttributeGrid/OneAttribute#14/ValueLabel", "BagPanel/AttributeGrid/OneAttribute#14/BGSprite",
		"BagPanel/ItemList/ItemPanel/ItemsTable/ItemSlots#40/ItemNumberGrid/ImgNum#2", "BagPanel/EquipUI/OnlyArm#7/ItemSprite",
		"WuGongPanel/WuGongAnchor/WuGongUI/WuGongGrid/SkillItem#12/ItemSprite",
		"ShopBossWnd/BtnGridListObj/Button0/Label", "ShopBossWnd/BtnGridListObj/Button1/Label", "ShopBossWnd/BtnGridListObj/Button2/Label",
		"NpcShopPanel/TopAnchor/BuyItemUI/ItemListUI/ShopSlot00#5/ItemIconUI/ItemNumberGrid/ImgNum#2",
		"NpcShopPanel/Right/BagItemUI/ItemListUI/ShopSlot00#5/ItemIconUI/ItemNumberGrid/ImgNum#2",
		"NetShopPanel/TopAnchor/BuyItemUI/ItemListUI/ShopSlot000", "PickUpItemPrompt/ItemListGrid/OnePickUpItem#3/ItemUI/ItemName",
		"PickUpItemPrompt/ItemListGrid/OnePickUpItem#3/ItemUI/ItemIcon",
		"RoleDeadWindow/DeadGrid/Image Button0", "RoleDeadWindow/DeadGrid/Image Button1", "RoleDeadWindow/DeadGrid/Image Button2",
		// the settings (in their own group: the window binds what it finds under its parent): the sliders, the resolution list, the quality buttons
		"SystemUI/SystemSetPanel/MusicSet#3/NameLabel", "SystemUI/SystemSetPanel/MusicSet#3/YinXiaoSlider/Thumb", "SystemUI/SystemSetPanel/FenBianLvList",
		"SystemUI/SystemSetPanel/HuaZhiBtnGrid/HuaZhiButton#4/Label" };

	// The activation-code boxes of the login window and of the deactivation and redeem forms.
	static readonly string[] s_codeBoxes = { "NetDengLuWindow/DengLuUI/JiHuoMaUI/InputGrid/Input#4",
		"JiHuoPanel/BottomAnchor/JiHuoMaUI/InputGrid/Input#4", "JiHuoPanel/CenterAnchor/DuiHuanJiHuoUI/InputGrid/Input#4" };

	// The widgets that the scripts find among the children or by their type (a button's image, the mini map's buttons):
	// a component, then the paths that hold it.
	static readonly object[] s_widgets = {
		typeof(UISprite), "SavePanel/CenterAnchor/MoveUI/SaveGridUI/SaveGrid#3/Background", "ReadPanel/CenterAnchor/MoveUI/SaveGridUI/SaveGrid#10/Background",
		"BagPanel/ArmButtonList/Button#5/Background", "SystemUI/SystemSetPanel/HuaZhiBtnGrid/HuaZhiButton#4/Background",
		typeof(UISlider), "SystemUI/SystemSetPanel/Slider",
		typeof(KGFMapNGUIZoomIn), "KGFMiniMapRoot/MiniMapUI/ZoomIn", typeof(KGFMapNGUIZoomOut), "KGFMiniMapRoot/MiniMapUI/ZoomOut",
		typeof(KGFMapNGUILock), "KGFMiniMapRoot/MiniMapUI/Lock" };

	// The windows with a tab bar (PublicBG/UITitleAnchor/UITitle): a tab for each window that F1-F6 open.
	static readonly string[] s_titleBars = { "AttributePanel", "BagPanel", "WuGongPanel", "TaskPanel", "SystemTitlePanel", "SystemUI/SystemSetPanel", "SavePanel", "ReadPanel", "JiHuoPanel" };

	// The tabs' actions, Title0 to Title5: the hub's open message for the window that F1-F6 open.
	static readonly string[] s_tabActions = { "OpenAttributeWindow", "OpenBagWindow", "OpenWuGongWindow", "OpenWorldMap", "OpenTaskWindow", "OpenSystenTitleWnd" };

	// The system menu's actions, a TitleGrid row each: the object that does it and its method (the row's button message).
	static readonly string[] s_systemMenu = { "PlayerHead", "OpenSaveWindow", "PlayerHead", "OpenReadWindow", "PlayerHead", "OpenSystemSetWindow",
		"PlayerHead", "OpenJiHuoAndFanJiHuoWnd", "SystemTitlePanel", "BackGameEnter", "PopUpWindow", "OpenPopWindow" };

	// What a level's scene holds beside its init object: the devices that a puzzle level's script finds by scanning, and their click handler.
	static readonly Dictionary<string, object[]> s_levelParts = new Dictionary<string, object[]> {
		{ "WuXianChi", new object[] { "01_Private/Path/ShiQiao/QiaoDun#5", typeof(WXCMouseEvent), "01_Private/Other/DiaoXiang/WDJ_diaoxiangdizuo0#5" } },
		{ "LuoYingZhen", new object[] { "01_Private/Path/LYZ_jiguanzi0#8/LYZjg_chongfuguang_E", "01_Private/Path/LYZ_jiguanzi0#8/LYZjg_CaiBo_E",
			"01_Private/Path/LYZ_jiguanzi0#8/LYZjg_guanzi01", typeof(LYZMouseEvent), "01_Private/Path/LYZ_jiguanzi0#8" } } };

	// The price fields that UIShowGameGlod shows (labels and icons set in the scene).
	static readonly string[] s_prices = {
		"ShopAlert/ShopBuyAlert/GlodContainer", "ShopAlert/ShopSellAlert/GlodContainer", "BagPanel/Money", "NpcShopPanel/Money",
		"NpcShopPanel/TopAnchor/BuyItemUI/ItemListUI/ShopSlot00#5/GlodContainer", "NpcShopPanel/Right/BagItemUI/ItemListUI/ShopSlot00#5/GlodContainer",
		"PickUpItemPrompt/ItemListGrid/OnePickUpItem#3/GlodContainer" };

	// The scene's singletons: windows that only their own Awake registers, by object name.
	static readonly string[] s_singletonNames = { "NeiGongTip", "BagItemTip", "BuffTip", "WuGongTip", "SaveGamePop", "PopUpWindow", "WuGongPanel/LingWuSureUI", "ShopAlert" };
	static readonly Type[] s_singletons = {
		typeof(NeiGongTipManage), typeof(BagItemTipManage), typeof(BuffTipManage), typeof(WuGongTipManage), typeof(SaveGamePopWnd),
		typeof(PopUpWindowManage), typeof(LingWuSureWindow), typeof(ShopAlertManage) };

	// "Name#N" in a path: the path once for each of Name0 to Name{N-1}.
	static IEnumerable<string> Expand(string path)
	{
		int mark = path.IndexOf('#'), end = mark + 1;
		if (mark < 0)
		{
			yield return path;
			yield break;
		}
		while (end < path.Length && char.IsDigit(path[end]))
			end++;
		for (int i = 0; i < int.Parse(path.Substring(mark + 1, end - mark - 1)); i++)
			foreach (string one in Expand(path.Substring(0, mark) + i + path.Substring(end)))
				yield return one;
	}

	// An image button over its sprite (the button's target).
	static GameObject ImageButton(string path)
	{
		GameObject button = GameObject.Find(path);
		button.GetComponent<UIImageButton>().target = GameObject.Find(path + "/Background").GetComponent<UISprite>();
		return button;
	}

	// A button whose click sends the action to the object that does it (the button's message in the scene).
	static void OnClick(GameObject button, string target, string action)
	{
		UIEventListener.Get(button).onClick += go => GameObject.Find(target).SendMessage(action, go, SendMessageOptions.DontRequireReceiver);
	}

	// Each path (the placeholder scene makes it), with the component named before it.
	static void Build(object[] entries)
	{
		Type widget = null;
		foreach (object entry in entries)
			if (entry is Type)
				widget = (Type)entry;
			else
				foreach (string path in Expand((string)entry))
					if (widget == null)
						GameObject.Find(path);
					else
						GameObject.Find(path).GetComponent(widget);
	}

	// The game: the first scene's objects, then frames until the main menu is up.
	static int Game()
	{
		BootToMenu();
		// the licence check answers a few seconds after the menu is up
		UnityHost.RunFrames(150);
		Console.WriteLine("Game state: " + (global::Main.stateMgr == null ? "none" : global::Main.stateMgr.getCurrState().ToString()));
		Console.WriteLine("Loaded level: " + Application.loadedLevelName);
		foreach (string panel in new[] { "EnterGameButtonPanel", "NetDengLuWindow", "JiHuoPanel" })
			Console.WriteLine(panel + (Panel(panel).activeSelf ? " is open" : " is closed"));
		return UnityHost.Errors.Count == 0 ? 0 : 1;
	}

	// The host's part of the start: the first level and what its scene holds, then frames until the menu
	// (or, when the licence login is refused, the login window) is up. Answers the menu panel.
	public static GameObject BootToMenu()
	{
		Application.LoadLevel("GameStart");
		UnityHost.RunFrame();
		// each level's scene as it loads: its init object, the map of a level that the map table lists, a puzzle level's devices,
		// the first level's own objects
		UnityHost.SetLevelScene(level =>
		{
			GameObject.Find("SceneInitControl").GetComponent<SceneInitControl>();
			if (global::Main.dataMgr.mapData.GetMapInfo(level) != null)
				new GameObject("KGFMapSystem").AddComponent<KGFMapSystem>();
			if (s_levelParts.ContainsKey(level))
				Build(s_levelParts[level]);
			if (level == "TianRenJiaoZongTan")
				TianRenJiaoZongTan();
		});
		UnityHost.SetUp(() =>
		{
			Build(s_sceneParts);
			Build(s_widgets);
			for (int i = 0; i < s_singletons.Length; i++)
				GameObject.Find(s_singletonNames[i]).GetComponent(s_singletons[i]);
			// each code box takes its 5 characters
			foreach (string boxes in s_codeBoxes)
				foreach (string path in Expand(boxes))
					GameObject.Find(path).GetComponent<UIInput>().maxChars = 5;
			// the shortcut bar's slots
			for (int i = 0; i < ShortcutController.s_nShortcutNum; i++)
				GameObject.Find("MainPanel/MajorInfo/ItemContainer/ShortcutSlotObj" + i).GetComponent<OneItemDragEvent>().isKJL = true;
			// each tab bar's six tabs, Title0 to Title5, opening the windows F1-F6 open; the system menu's rows, each sending its action;
			// the settings' left buttons
			foreach (string bar in s_titleBars)
				for (int i = 0; i < s_tabActions.Length; i++)
					OnClick(ImageButton(bar + "/PublicBG/UITitleAnchor/UITitle/Title" + i + "/Image Button"), "PlayerHead", s_tabActions[i]);
			for (int i = 0; i < s_systemMenu.Length; i += 2)
				OnClick(ImageButton("SystemTitlePanel/TitleGrid/TitleButton" + i / 2), s_systemMenu[i], s_systemMenu[i + 1]);
			for (int i = 1; i <= 3; i++)
				ImageButton("SystemUI/SystemSetPanel/Left/LeftButtonGrid/LeftButton" + i);
			// the bag's slot icons hold the item atlas that icons are checked against; its equipment slots, each for its body part
			UIAtlas items = new GameObject("ItemAtlas").AddComponent<UIAtlas>();
			foreach (string path in Expand("BagPanel/ItemList/ItemPanel/ItemsTable/ItemSlots#40/OnlyCanBox/ItemSprite"))
				GameObject.Find(path).GetComponent<UISprite>().atlas = items;
			for (int i = 0; i < 7; i++)
				GameObject.Find("BagPanel/EquipUI/OnlyArm" + i).GetComponent<OneItemDragEvent>().chooseItemType = (BodyPart)(i + 1);
			// the hero's HP and MP bars, the teammates' MP bars and the attribute window's bars show their numbers in digit sprites
			foreach (string bar in new[] { "MainPanel/MajorInfo/PlayerRedSlider", "MainPanel/MajorInfo/PlayerBuleSlider", "MainPanel/TeammateTable/TeammateUI#4/BlueSlider",
				"AttributePanel/HP", "AttributePanel/MP", "AttributePanel/ZY" })
				foreach (string side in new[] { "/NumContainer/LeftNumGrid/Num#5", "/NumContainer/RightNumGrid/Num#5" })
					foreach (string path in Expand(bar + side))
						GameObject.Find(path);
			// the price fields' labels and icons
			foreach (string price in s_prices)
				foreach (string path in Expand(price))
				{
					UIShowGameGlod glod = GameObject.Find(path).GetComponent<UIShowGameGlod>();
					glod.yinyuanLa = GameObject.Find(path + "/YinLabel").GetComponent<UILabel>();
					glod.tongLa = GameObject.Find(path + "/TongLabel").GetComponent<UILabel>();
					glod.yinyuanSp = GameObject.Find(path + "/YinSprite").GetComponent<UISprite>();
					glod.tongSp = GameObject.Find(path + "/TongSprite").GetComponent<UISprite>();
				}
			// the talk options' references to their window, head and name; the talk's letters a second
			DynamicCreateLabel options = GameObject.Find("TalkPanel/TalkOption").GetComponent<DynamicCreateLabel>();
			options.talkWindow = GameObject.Find("TalkPanel").GetComponent<TalkWindow>();
			options.talkWindow.talkTimeEffect = 20;
			options.NPCHead = GameObject.Find("TalkPanel/PreTalkUI/Head").GetComponent<UISprite>();
			options.npcname = GameObject.Find("TalkPanel/PreTalkUI/Name").GetComponent<UILabel>();
			// the party portraits of the attribute, bag and martial-arts windows: a button and the head sprite it drives
			foreach (string list in new[] { "AttributePanel/ActorList", "BagPanel/ActorList", "WuGongPanel/Left/ActorList" })
				for (int i = 0; i < 5; i++)
					GameObject.Find(list + "/Role_" + i + "/HeadButton").GetComponent<UIImageButton>().target = GameObject.Find(list + "/Role_" + i + "/RoleHeadSprite").GetComponent<UISprite>();
			// the prefabs that the HP bars, floating numbers and text tweens clone (art: blank placeholders)
			GameObject.Find("SceneXueTiaoUI").GetComponent<SceneXueTiaoManage>().xueTiaoObj = (GameObject)Resources.Load("XueTiao");
			GameObject.Find("FightNumTweenUI").GetComponent<SceneFightNumManage>().cloneXueTiaoObj = (GameObject)Resources.Load("FightNum");
			GameObject.Find("LabelTweenUI").GetComponent<LabelTweenManage>().cloneObj = (GameObject)Resources.Load("LabelTween");
			GameObject main = new GameObject("MainObject");
			main.AddComponent<GameStateManager>();
			main.AddComponent<AssetManager>();
			main.AddComponent<GameDatasManager>();
			main.AddComponent<CameraMgr>();
			main.AddComponent<SceneObjGenerater>();
			main.AddComponent<GameSceneManager>();
			main.AddComponent<JXNetManager>();
			main.AddComponent<global::Main>();
		});
		// the hub closes every panel when it starts, then opens the menu (or the login window) after the logo
		bool started = false;
		for (int i = 0; i < 60 * 30 && !UnityHost.QuitRequested; i++)
		{
			UnityHost.RunFrame();
			bool open = Panel("EnterGameButtonPanel").activeSelf || Panel("NetDengLuWindow").activeSelf || Panel("JiHuoPanel").activeSelf;
			if (started && open)
				break;
			started |= !open;
		}
		return Panel("EnterGameButtonPanel");
	}

	// The first level's own objects: the areas that start quest 101's parts (the first at its marker) and,
	// away from the birth point, the trigger that brings a team.
	static void TianRenJiaoZongTan()
	{
		Trigger("TaskArea1001", new Vector3(2f, 0f, 3f)).AddComponent<TaskPosAreaData>().taskid.Add("101-1001");
		Trigger("TaskArea1002", new Vector3(-4f, 0f, 3f)).AddComponent<TaskPosAreaData>().taskid.Add("101-1002");
		Trigger("NpcInit", new Vector3(-12f, 0f, 0f)).AddComponent<HandleNpcInit>().teamID = 300;
	}

	// A level object at the position with a 2 m trigger box.
	static GameObject Trigger(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(2f, 2f, 2f);
		box.isTrigger = true;
		return go;
	}

	static GameObject Panel(string name) { return GameObject.Find("UI Root").transform.Find(name).gameObject; }

	// The preview scene: DataManager and AssetsLoadData on one object (its loading and interface
	// prefabs are art: blank placeholders), the main camera and the birth point.
	static int Preview()
	{
		AssetsLoadData load = null;
		UnityHost.SetUp(() =>
		{
			GameObject holder = new GameObject("DataManager");
			load = holder.AddComponent<AssetsLoadData>();
			load.jiazaiui = (GameObject)Resources.Load("JiaZaiUI");
			load.jiemianUI = (GameObject)Resources.Load("JieMianUI");
			holder.AddComponent<DataManager>();
			new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
			new GameObject("BirthPos");
		});
		for (int i = 0; i < 300 && load.jinengdataExcel == null; i++)
			UnityHost.RunFrame();
		if (load.jinengdataExcel == null)
		{
			Console.WriteLine("The preview's tables did not load.");
			return 1;
		}
		DataManager data = DataManager.datamanagerCs;
		Console.WriteLine("Characters and their skills:");
		foreach (string npc in data.GetNpcName())
			Console.WriteLine("  " + npc + ": " + string.Join(", ", data.GetNpcJiNengLst(npc)));
		return 0;
	}

	static string RepoRoot()
	{
		string dir = Directory.GetCurrentDirectory();
		while (dir != null && !File.Exists(Path.Combine(dir, "Game.csproj")))
			dir = Path.GetDirectoryName(dir);
		return dir ?? Directory.GetCurrentDirectory();
	}
}
