/*
 * Drives the game through the test host frame by frame to check scene-level windows and scene
 * changes. ScenesJobsTests checks the mini map and the scene-name banner. SceneChangeTests boots
 * to the menu in its constructor, caches the loading, fishing and world-map panels, and runs new
 * games through scene jumps, camera tasks, the map keys, fishing and the boat ride. Most steps
 * call into the game, advance time with Run or RunFrame, then assert, so the waits between calls
 * are part of what each test checks.
 */
using UnityEngine;
using Xunit;

// Scene windows on their own: maps, the name banner.
public class ScenesJobsTests : HostTest
{
	// the host's mini map, the game booted to its menu
	MiniMapManage MiniMap()
	{
		// GameObject.Find only sees active objects in loaded scenes, so the boot has to come
		// before the lookup.
		BootToMenu();
		return GameObject.Find("KGFMiniMapRoot").GetComponent<MiniMapManage>();
	}

	[Fact]
	public void MiniMapNeedsALevelMapZoomsLocksAndExpands()
	{
		MiniMapManage map = MiniMap();
		GameObject ui = map.transform.Find("MiniMapUI").gameObject;
		// Before any level's map exists there is no mini map object, and switching the mini map on
		// still leaves its UI hidden.
		Assert.Null(map.GetMiniMapObject());
		map.SetMiniMapStates(true);
		Assert.False(ui.activeSelf);

		// a new game: once the first talk is put off, the level's map shows in the mini map
		GameObject.Find("EnterGameButtonPanel").GetComponent<MainMenu>().EnterStartGame();
		// Eight seconds let the first scene load and its opening talk start; the map UI stays
		// hidden while that talk is up.
		Run(8f);
		Assert.False(ui.activeSelf);
		GameObject later = GameObject.Find("UI Root").transform.Find("TalkPanel/TalkOption/TalkOpt1/NormalBG").gameObject;
		// Clicking the second talk option puts the talk off, and the map UI is active straight
		// after the click, with no frame run.
		UIEventListener.Get(later).onClick(later);
		Assert.True(ui.activeSelf);
		KGFMapSystem level = map.GetMiniMapObject().GetComponent<KGFMapSystem>();
		ui.transform.Find("ZoomIn").gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		// Zoom, then lock, which puts the level's map system into static mode; turning off button
		// control then hides the lock button.
		ui.transform.Find("Lock").gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Assert.True(level.GetModeStatic());
		map.SetBtnControlMiniMap(false);
		Assert.False(ui.transform.Find("Lock").gameObject.activeSelf);

		// The full map opens with the mini map switched off; both the manager and the level's map
		// system report fullscreen, and the saved map state stays false.
		map.SetMiniMapStates(false);
		map.SetShowFullMap();
		Assert.True(map.IsFullMiniMap() && level.GetFullscreen());
		Assert.False(map.SaveChangeMapState);
		map.CloseFullMap(false);
		Assert.False(map.IsFullMiniMap() || level.GetFullscreen());
		// As the asserts show, SetMimiMapVisible(true) leaves isMiniMapObj false and
		// SetMimiMapVisible(false) makes it true.
		MiniMapManage.SetMimiMapVisible(true);
		Assert.False(MiniMapManage.isMiniMapObj());
		MiniMapManage.SetMimiMapVisible(false);
		Assert.True(MiniMapManage.isMiniMapObj());
	}

	[Fact]
	public void SceneNameFadesInAndOutAndSanYuanLouWaitsForALoadedGame()
	{
		BootToMenu();
		GameObject ui = GameObject.Find("UI Root").transform.Find("GameSceneNameUI").gameObject;
		UILabel label = ui.transform.Find("NameLabel").GetComponent<UILabel>();
		GameObject.Find("EnterGameButtonPanel").GetComponent<MainMenu>().EnterStartGame();
		// Waits up to 300 frames for the banner rather than a fixed time, stopping at the first
		// frame it is active.
		for (int i = 0; i < 300 && !ui.activeSelf; i++)
			UnityHost.RunFrame();
		Assert.Equal(MiniMapConfig.GetChinaSceneName("TianRenJiaoZongTan"), label.text);
		Run(0.5f);
		// Half a second in, the name is partly faded in (alpha between 0.3 and 0.7); a second
		// later it is fully shown.
		Assert.InRange(label.alpha, 0.3f, 0.7f);
		Run(1f);
		Assert.Equal(1f, label.alpha);
		// a new game's way into SanYuanLou shows no name, and the last one goes
		Main.sceneMgr.LoadScene("SanYuanLou", "1", true);
		Run(1f);
		Assert.Equal("SanYuanLou", Application.loadedLevelName);
		Assert.False(ui.activeSelf);
		// after a load it does, then fades out
		SceneNameWindow.isShowSYLFont = true;
		Main.sceneMgr.LoadScene("SanYuanLou", "1", true);
		for (int i = 0; i < 300 && !ui.activeSelf; i++)
			UnityHost.RunFrame();
		Assert.False(SceneNameWindow.isShowSYLFont);
		Run(4.5f);
		Assert.False(ui.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}
}

// Scene changes, the area map key and fishing through the whole game: boot to the menu, then behind the licence gate.
public class SceneChangeTests : HostTest
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets freshly booted panels.
	/// </summary>
	GameObject loading, fishPanel, worldMap;

	public SceneChangeTests()
	{
		BootToMenu();
		loading = Panel("ChangeScene");
		fishPanel = Panel("DiaoYuPanel");
		worldMap = Panel("WorldMapPanel");
	}

	/// <summary>
	/// Transform.Find also finds inactive children, unlike GameObject.Find, so hidden panels can be
	/// cached here.
	/// </summary>
	static GameObject Panel(string name) { return GameObject.Find("UI Root").transform.Find(name).gameObject; }

	MainMenu Menu() { return GameObject.Find("EnterGameButtonPanel").GetComponent<MainMenu>(); }

	void NewGame()
	{
		Menu().EnterStartGame();
		Run(3f);
	}

	static void Near(Vector3 a, Vector3 b, float max) { Assert.InRange(Vector3.Distance(a, b), 0f, max); }

	/// <summary>
	/// Spawn points of the loaded level; a new game puts the hero at BirthPos(1), and a jump with
	/// allNodeStr "2" puts him at BirthPos(2).
	/// </summary>
	Vector3 BirthPos(int i) { return GameObject.Find("10_DesignLevel/LevelFunc/TeamBirthPos/BirthPos0" + i).transform.position; }

	[Fact]
	public void NewGameLoadsTheFirstSceneWithThePartyAndBackToTheMenu()
	{
		Assert.False(loading.activeSelf);
		NewGame();
		Assert.Equal("TianRenJiaoZongTan", Application.loadedLevelName);
		Assert.Equal("TianRenJiaoZongTan", Main.sceneMgr.currSceneName);
		Assert.Equal(SceneInitState.Finish, GameObject.Find("SceneInitControl").GetComponent<SceneInitControl>().state);
		Assert.Equal(BirthPos(1), Main.actorMgr.GetMajor().moveCtrl.GetPosition());
		Assert.False(loading.activeSelf);
		Assert.True(Main.SceneOpenMgr.GetOneSceneState("TianRenJiaoZongTan").haveInto);

		// The state switches to ChangeScene at once; the menu scene is loaded only after the wait.
		Main.sceneMgr.LoadMainMenu(false);
		Assert.Equal(GameStateManager.GameState.ChangeScene, Main.stateMgr.getCurrState());
		Run(2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Menu().gameObject.activeSelf);
		Assert.True(FightUIInterface.isOneUI);
	}

	[Fact]
	public void StoryJumpCarriesThePartyAndTheStoredNpcChangesToTheNewScene()
	{
		NewGame();
		MainTaskNode show = new MainTaskNode();
		show.scenename = SceneName.LinAn;
		show.npcids = "20100";
		// Showing NPC 20100 for LinAn and placing it there while in the first scene creates no
		// actor now; the change is kept until LinAn loads.
		Main.sceneMgr.ShowHideNpc(show, true);
		Main.sceneMgr.ChangeSceneNpcPos("LinAn", 20100, new Vector3(7, 0, 7), Vector3.zero);
		Assert.Empty(Main.actorMgr.GetTaskActorsFromID(20100));

		MainTaskNode jump = new MainTaskNode();
		jump.scenename = SceneName.LinAn;
		jump.allNodeStr = "2";
		new SceneJumpTask().Exec(jump);
		// The loading panel is up as soon as the jump runs, and is closed again once LinAn has
		// loaded.
		Assert.True(loading.activeSelf);
		Run(2f);
		Assert.Equal("LinAn", Application.loadedLevelName);
		Assert.False(loading.activeSelf);
		Assert.Equal(BirthPos(2), Main.actorMgr.GetMajor().moveCtrl.GetPosition());
		// The stored change is applied on arrival: one actor 20100, at (7, 0, 7).
		Actor npc = (Actor)Assert.Single(Main.actorMgr.GetTaskActorsFromID(20100));
		Assert.Equal(new Vector3(7, 0, 7), npc.moveCtrl.GetPosition());
		Assert.Equal(GameStateManager.GameState.Normal, Main.stateMgr.getCurrState());
		// a change for this scene shows at once
		show.scenename = SceneName.CurrentScene;
		Main.sceneMgr.ShowHideNpc(show, false);
		Assert.True(npc.IsHide());
		// and back: the first level's merchant has his model again (LinAn let go of its bundle)
		jump.scenename = SceneName.TianRenJiaoZongTan;
		new SceneJumpTask().Exec(jump);
		Run(2f);
		Actor merchant = (Actor)Assert.Single(Main.actorMgr.GetActorsFromID(40100));
		// The merchant 40100 must again have its D001 model child after coming back from LinAn.
		Assert.NotNull(merchant.GetObject().transform.Find("D001"));
	}

	[Fact]
	public void SceneCameraFollowsTheHeroAndACameraTaskClipHoldsIt()
	{
		NewGame();
		Actor hero = Main.actorMgr.GetMajor();
		Transform cam = Main.cameraMgr.GetMainCamera().transform;
		hero.moveCtrl.SetPosition(new Vector3(10, 0, 20));
		Run(0.2f);
		// The look-at target sits one unit above the hero; the camera stays within 10.01 of the
		// point 2.4 above him.
		Assert.Equal(new Vector3(10, 1, 20), GameObject.Find("targetLookAt").transform.position);
		Near(cam.position, new Vector3(10, 2.4f, 20), 10.01f);

		MainTaskNode shot = new MainTaskNode();
		shot.cameraAni = "cam01";
		// A task with a camera clip sets the camera mode to None and plays the clip, so moving the
		// hero leaves the camera where it was until StopCameraAni.
		new CameraTask().Exec(shot);
		Assert.Equal(CameraMode.None, Main.cameraMgr.GetCameraV());
		Assert.True(cam.animation.IsPlaying("cam01"));
		Vector3 before = cam.position;
		hero.moveCtrl.SetPosition(new Vector3(30, 0, 20));
		Run(0.3f);
		Assert.Equal(before, cam.position);
		Assert.True(Main.cameraMgr.StopCameraAni());
		Run(1f);
		Near(cam.position, new Vector3(30, 2.4f, 20), 10.01f);
	}

	void PressM() { Press(KeyCode.M); }

	[Fact]
	public void F4OpensTheAreaOrWorldMapAndMWithTheSceneMapItem()
	{
		NewGame();
		// the first quest talks: no map
		Assert.Equal(GameStateManager.GameState.Talking, Main.stateMgr.getCurrState());
		Press(KeyCode.F4);
		Assert.False(worldMap.activeSelf);
		Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
		// the level's map: F4 shows the area map
		Press(KeyCode.F4);
		// TianRenJiaoZongTan has an area map, so F4 opens it with the full mini map and sets the
		// UI state; a second F4 closes it.
		Assert.True(worldMap.GetComponent<MapManage>().GetAreaMapActive() && GameObject.Find("KGFMiniMapRoot").GetComponent<MiniMapManage>().IsFullMiniMap());
		Assert.Equal(GameStateManager.GameState.UI, Main.stateMgr.getCurrState());
		Press(KeyCode.F4);
		Assert.False(worldMap.activeSelf);

		// M wants the scene's map item
		PressM();
		Assert.False(worldMap.activeSelf);

		Main.itemMgr.ObtainItem(7001, 1);
		PressM();
		Assert.True(worldMap.GetComponent<MapManage>().GetAreaMapActive() && GameObject.Find("KGFMiniMapRoot").GetComponent<MiniMapManage>().IsFullMiniMap());
		Assert.Equal(GameStateManager.GameState.UI, Main.stateMgr.getCurrState());
		PressM();
		Assert.False(worldMap.activeSelf);
		Assert.Equal(GameStateManager.GameState.Normal, Main.stateMgr.getCurrState());

		// a level that the map table doesn't list: F4 shows the world map, which lists the scenes entered, a closed one with its tip
		Main.sceneMgr.LoadScene("LinAn", "1", true);
		Run(2f);
		Press(KeyCode.F4);
		Assert.True(worldMap.transform.Find("WorldMap").gameObject.activeSelf);
		// The world map label lists the current scene with the SceneTip text after a space, then a
		// newline and the first scene's name.
		Assert.Equal(MiniMapConfig.GetChinaSceneName("LinAn") + " " + Localization.Localize("SceneTip") + "\n" + MiniMapConfig.GetChinaSceneName("TianRenJiaoZongTan"),
			worldMap.transform.Find("WorldMap/SceneLabel").GetComponent<UILabel>().text);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void WalkingToTheWaterOpensFishingAndATimelyPullLandsAFish()
	{
		NewGame();
		Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
		// Spot0 is moved to (20, 0, 0) before EnterScene; the hero at (19, 0, 0) is one unit away,
		// which opens the panel within a frame.
		GameObject.Find("10_DesignLevel/LevelFunc/DiaoYuPos/Spot0").transform.position = new Vector3(20, 0, 0);
		Main.fishMgr.EnterScene();
		UnityHost.RunFrame();
		Assert.False(fishPanel.activeSelf);
		Main.actorMgr.GetMajor().moveCtrl.SetPosition(new Vector3(19, 0, 0));
		UnityHost.RunFrame();
		Assert.True(fishPanel.activeSelf);
		Assert.Equal(GameStateManager.GameState.UI, Main.stateMgr.getCurrState());

		Transform ui = fishPanel.transform.Find("Bottom/diaoyuUI");
		GameObject receive = ui.Find("EventReceive").gameObject;
		UILabel state = ui.Find("StateLabel").GetComponent<UILabel>();
		// a pull before the bite loses the fish
		receive.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		receive.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Assert.Equal(Localization.Localize("DiaoYuUIControl-Cast"), state.text);
		// the table gives a carp 30 times in 100
		for (int i = 0; i < 40 && Main.itemMgr.GetItem(7201) == null; i++)
		{
			receive.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			for (int t = 0; t < 200 && state.text != Localization.Localize("DiaoYuUIControl-Bite"); t++)
				UnityHost.RunFrame();
			receive.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		Assert.Equal(1, Main.itemMgr.GetItem(7201).nNum);

		ui.Find("CloseButton").gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Assert.False(fishPanel.activeSelf);
		Assert.Equal(GameStateManager.GameState.Normal, Main.stateMgr.getCurrState());
	}

	[Fact]
	public void BoatRideFadesSailsAndGivesTheCameraBack()
	{
		NewGame();
		// Starting ship task 101 enters the CG state; after 1.5 seconds the ship clone exists.
		FightUIInterface.StartShipTask("101");
		Assert.Equal(GameStateManager.GameState.CG, Main.stateMgr.getCurrState());
		Run(1.5f);
		// the ship prefab brings its script
		GameObject ship = GameObject.Find("ShipObj(Clone)");
		ship.GetComponent<ShipMoveManage>();
		UnityHost.RunFrame();
		Assert.Equal(CameraMode.None, Main.cameraMgr.GetCameraV());
		Vector3 start = ship.transform.position;
		Run(5f);
		Assert.NotEqual(start, ship.transform.position);
		// While sailing the camera stays within 0.2 of the ship.
		Assert.InRange(Vector3.Distance(ship.transform.position, Main.cameraMgr.GetMainCamera().transform.position), 0f, 0.2f);
		Run(11f);
		// Unity's == on a destroyed object is true, so this checks the ship was destroyed when the
		// ride ended, with the camera back in Free mode.
		Assert.True(ship == null);
		Assert.Equal(CameraMode.Free, Main.cameraMgr.GetCameraV());
	}
}
