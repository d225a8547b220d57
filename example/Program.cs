// The host's part: sets the data folder, builds what a scene would hold and runs frames under the engine stand-in.
using System;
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

	// The scene children that the boot path binds by scanning a panel's children.
	static readonly string[] s_sceneParts = {
		"PopUpWindow/PopupWindow", "PopUpWindow/WindowMsg", "PopUpWindow/BGSprite", "ShopAlert/ShopBuyAlert", "ShopAlert/ShopSellAlert",
		"MainPanel/MajorInfo/HeroLifeUIAnchor", "MainPanel/MajorInfo/RedLabel", "MainPanel/MajorInfo/YellowLabel", "MainPanel/MajorInfo/UIBtn",
		"MainPanel/MajorInfo/ItemContainer", "MainPanel/MajorInfo/HeroHeadSprite", "MainPanel/MajorInfo/PlayerRedSlider",
		"MainPanel/MajorInfo/PlayerBuleSlider", "MainPanel/MajorInfo/PlayerSkillSlider", "MainPanel/MajorInfo/BuffGrid",
		"MainPanel/MajorInfo/NeiGongUI", "MainPanel/MajorInfo/LevelLabel", "MainPanel/MajorInfo/PlayerEXP",
		"MainPanel/TeammateTable", "MainPanel/EnemyGrid",
		"TalkPanel/BGSprite (dh_1)", "TalkPanel/NPCname", "TalkPanel/BigHeadImage", "TalkPanel/NPCTalk",
		"TalkPanel/TalkOption/TalkOpt0/NormalBG", "TalkPanel/TalkOption/TalkOpt0/MyTalkLabel",
		"TalkPanel/TalkOption/TalkOpt1/NormalBG", "TalkPanel/TalkOption/TalkOpt1/MyTalkLabel",
		"AttributePanel/3DRoleModel", "AttributePanel/NeiGongWindow", "AttributePanel/ActorList", "AttributePanel/HP", "AttributePanel/MP",
		"AttributePanel/ZY", "AttributePanel/FontRoleNameSprite", "AttributePanel/RoleLevelLabel", "AttributePanel/AttributeUIList",
		"AttributePanel/RightAttributeUIList", "AttributePanel/NeiGongButton", "AttributePanel/NeiLabel", "AttributePanel/Class2Attribute",
		"ShopBossWnd/BtnGridListObj/Button0/Label", "ShopBossWnd/BtnGridListObj/Button1/Label", "ShopBossWnd/BtnGridListObj/Button2/Label",
		"NetShopPanel/TopAnchor/BuyItemUI/ItemListUI/ShopSlot000",
		"RoleDeadWindow/DeadGrid/Image Button0", "RoleDeadWindow/DeadGrid/Image Button1", "RoleDeadWindow/DeadGrid/Image Button2" };

	// The scene's singletons: windows that only their own Awake registers, by object name.
	static readonly string[] s_singletonNames = { "NeiGongTip", "BagItemTip", "BuffTip", "WuGongTip", "SaveGamePop", "PopUpWindow", "LingWuSure", "ShopAlert" };
	static readonly Type[] s_singletons = {
		typeof(NeiGongTipManage), typeof(BagItemTipManage), typeof(BuffTipManage), typeof(WuGongTipManage), typeof(SaveGamePopWnd),
		typeof(PopUpWindowManage), typeof(LingWuSureWindow), typeof(ShopAlertManage) };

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
		UnityHost.SetUp(() =>
		{
			foreach (string path in s_sceneParts)
				GameObject.Find(path);
			for (int i = 0; i < s_singletons.Length; i++)
				GameObject.Find(s_singletonNames[i]).GetComponent(s_singletons[i]);
			// the shortcut bar's slots and the save window's, bound by scanning their parent (a save slot's button sprite is its child)
			for (int i = 0; i < ShortcutController.s_nShortcutNum; i++)
				GameObject.Find("MainPanel/MajorInfo/ItemContainer/ShortcutSlotObj" + i).GetComponent<OneItemDragEvent>().isKJL = true;
			for (int i = 0; i < 3; i++)
				GameObject.Find("SavePanel/CenterAnchor/MoveUI/SaveGridUI/SaveGrid" + i + "/Background").GetComponent<UISprite>();
			// a bag slot; its icon holds the item atlas that icons are checked against
			GameObject.Find("BagPanel/ItemList/ItemPanel/ItemsTable/ItemSlots0/OnlyCanBox/ItemSprite").GetComponent<UISprite>().atlas = new GameObject("ItemAtlas").AddComponent<UIAtlas>();
			// the hero's buff icons (a 9-letter prefix, then the index)
			for (int i = 0; i < 8; i++)
				GameObject.Find("MainPanel/MajorInfo/BuffGrid/OneBuffUI" + i);
			// a teammate's panel (its parts bound by name) and an enemy's panel, each with buff icons; the inner-power window's slots
			foreach (string part in new[] { "RedSlider", "BlueSlider", "TeammateName", "TeammateHead", "NeiGongUI", "LevelLabel" })
				GameObject.Find("MainPanel/TeammateTable/TeammateUI0/" + part);
			for (int i = 0; i < 4; i++)
			{
				GameObject.Find("MainPanel/TeammateTable/TeammateUI0/BuffGrid/OneBuffUI" + i);
				GameObject.Find("MainPanel/EnemyGrid/EnemyInfo0/BuffGrid/OneBuffUI" + i);
				GameObject.Find("AttributePanel/NeiGongWindow/NeiGongChilds/NeiGongList/NeiGongChild" + i);
			}
			// the hero's HP and MP bars, a teammate's MP bar and the attribute window's bars show their numbers in digit sprites
			foreach (string bar in new[] { "MainPanel/MajorInfo/PlayerRedSlider", "MainPanel/MajorInfo/PlayerBuleSlider", "MainPanel/TeammateTable/TeammateUI0/BlueSlider",
				"AttributePanel/HP", "AttributePanel/MP", "AttributePanel/ZY" })
				for (int i = 0; i < 10; i++)
					GameObject.Find(bar + "/NumContainer/" + (i < 5 ? "Left" : "Right") + "NumGrid/Num" + i % 5);
			// the buy dialog's price fields
			string price = "ShopAlert/ShopBuyAlert/GlodContainer";
			UIShowGameGlod glod = GameObject.Find(price).GetComponent<UIShowGameGlod>();
			glod.yinyuanLa = GameObject.Find(price + "/YinLabel").GetComponent<UILabel>();
			glod.tongLa = GameObject.Find(price + "/TongLabel").GetComponent<UILabel>();
			glod.yinyuanSp = GameObject.Find(price + "/YinSprite").GetComponent<UISprite>();
			glod.tongSp = GameObject.Find(price + "/TongSprite").GetComponent<UISprite>();
			// the talk options' references to their window, head and name
			DynamicCreateLabel options = GameObject.Find("TalkPanel/TalkOption").GetComponent<DynamicCreateLabel>();
			options.talkWindow = GameObject.Find("TalkPanel").GetComponent<TalkWindow>();
			options.NPCHead = GameObject.Find("TalkPanel/PreTalkUI/Head").GetComponent<UISprite>();
			options.npcname = GameObject.Find("TalkPanel/PreTalkUI/Name").GetComponent<UILabel>();
			// the attribute window's party portraits: a button and the head sprite it drives
			for (int i = 0; i < 5; i++)
			{
				string head = "AttributePanel/ActorList/Role_" + i;
				GameObject.Find(head + "/HeadButton").GetComponent<UIImageButton>().target = GameObject.Find(head + "/RoleHeadSprite").GetComponent<UISprite>();
			}
			// its attribute rows (a 9-letter prefix, then the index)
			for (int i = 0; i < 21; i++)
				GameObject.Find("AttributePanel/" + (i < 9 ? "AttributeUIList/Attribute" + i : "RightAttributeUIList/Attribute" + (i - 9)) + "/AttributeLabel");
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
