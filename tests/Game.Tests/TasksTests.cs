using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Tasks, dialogue and puzzles: a new game runs the shipped quest; small parts built here run through TaskManager.
public class TasksTests : HostTest
{
	// A new game behind the licence gate: entering the first scene starts the shipped quest's first part.
	public TasksTests()
	{
		BootToMenu();
		GameObject.Find("EnterGameButtonPanel").GetComponent<MainMenu>().EnterStartGame();
		Run(1f);
	}

	// A story jump to the level (the host's scene holds its devices).
	static void LoadLevel(string name)
	{
		Main.sceneMgr.LoadScene(name, "1", true);
		Run(3f);
		Assert.Equal(name, Application.loadedLevelName);
	}

	static void KillEnemies()
	{
		Actor hero = Main.actorMgr.GetMajor();
		Assert.Contains(Main.actorMgr.arrFightActor.ToArray(), a => ((Actor)a).attrCtrl.IsEnemy(hero));
		foreach (Actor enemy in Main.actorMgr.arrFightActor.ToArray())
		{
			if (enemy.attrCtrl.IsEnemy(hero))
			{
				enemy.attrCtrl.ChangeAttribute(AttributeType.HP, -99999, true);
			}
		}
		Run(0.5f);
	}

	// The part waits for the level, then runs the scene model node that opens the way.
	static void AddLevelTask(SceneName scene, SceneModel model)
	{
		MainTaskNode fight = Node("101", TaskNodeType.Fight, "");
		fight.conditions.Add(new FightCondition { type = Endfight.level, ntid = "102" });
		MainTaskNode open = new MainTaskNode { id = "102", nodeType = TaskNodeType.ModelControl, scenename = scene, scenemodel = model };
		AddTask("102", new[] { "2001" }, fight, open);
		Start("102-2001");
	}

	static T Table<T>(string name) where T : Object
	{
		return new WWW("file://" + Application.dataPath + "/StreamingAssets/DataFolder/" + name + ".assetbundle").assetBundle.mainAsset as T;
	}

	static T Child<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	static T Talk<T>(string path) where T : Component
	{
		return GameObject.Find("UI Root").transform.Find("TalkPanel/" + path).GetComponent<T>();
	}

	static TaskManager Mgr { get { return Main.taskMgr; } }

	static void Start(string id) { Mgr.StartTask(new List<string> { id }); }

	static bool CanStart(string id) { return Mgr.CheckWhetherTask(new List<string> { id }); }

	// Both lines of node 101 are shown (3 s each), then the options of node 102.
	static void TalkToOptions()
	{
		if (!Mgr.taskStatus)
		{
			Start("101-1001");
		}
		Assert.True(Mgr.taskStatus);
		Assert.Equal(GameStateManager.GameState.Talking, Main.stateMgr.getCurrState());
		Assert.True(Talk<Transform>("").gameObject.activeSelf);
		Run(6.5f);
		Assert.Equal("去找赵鹤仙。", Option(0).text);
		Assert.Equal("再歇一会儿。", Option(1).text);
		Assert.Equal("赵鹤仙说过会在前面等我。", Talk<UILabel>("PreTalkUI/Label").text);
		Run(0.4f);
	}

	static UILabel Option(int i) { return Talk<UILabel>("TalkOption/TalkOpt" + i + "/MyTalkLabel"); }

	static void Click(int i)
	{
		GameObject bg = Talk<Transform>("TalkOption/TalkOpt" + i + "/NormalBG").gameObject;
		UIEventListener.Get(bg).onClick(bg);
	}

	// The player turns the shipped quest down, so nothing runs.
	static void Idle()
	{
		TalkToOptions();
		Click(1);
		Assert.False(Mgr.taskStatus);
	}

	static MainTaskNode Node(string id, TaskNodeType type, string next) { return new MainTaskNode { id = id, nodeType = type, nextid = next }; }

	static MainTaskNode Wait(string id, float time, string next)
	{
		MainTaskNode node = Node(id, TaskNodeType.screenOrtime, next);
		node.times = time;
		return node;
	}

	// A task of the given parts, the first part holding the nodes.
	static void AddTask(string id, string[] parts, params MainTaskNode[] nodes)
	{
		BigTaskData big = new BigTaskData { id = id, posnum = 2 };
		foreach (string p in parts)
		{
			big.allParts.Add(new MainTaskData { id = p });
		}
		big.allParts[0].nodeList.AddRange(nodes);
		Mgr.AddTaskChain(new List<BigTaskData> { big });
	}

	// The hero walks into the level's area of that name.
	static void WalkInto(string area)
	{
		Main.actorMgr.GetMajor().moveCtrl.MoveTo(GameObject.Find(area).transform.position);
		Run(1.5f);
	}

	[Fact]
	public void NewGameRunsTheShippedQuestNodeByNode()
	{
		// refusing quits the part, which can then be taken again at its area
		Idle();
		Assert.False(Mgr.CheckFinishTask("101", "1001"));
		Assert.False(CanStart("101-1002"));
		// walking into its area with the movement held (towards 2,0,3): the hero stands where the talk began
		UnityHost.SetAxis("Horizontal", 2f / 3);
		UnityHost.SetAxis("Vertical", 1f);
		Run(1.5f);
		Assert.True(Mgr.taskStatus);
		Vector3 stand = Main.actorMgr.GetMajor().moveCtrl.GetPosition();
		TalkToOptions();
		Assert.Equal(stand, Main.actorMgr.GetMajor().moveCtrl.GetPosition());
		UnityHost.SetAxis("Horizontal", 0f);
		UnityHost.SetAxis("Vertical", 0f);
		Click(0);
		// the option's favorability for ZhaoHeXian (4), then the goods node gives two 2001
		Assert.Equal(5, Main.actorMgr.GetFavorability(FavorabilityType.ZhaoHeXian));
		Assert.True(Main.itemMgr.HaveItem(2001, 2));
		Assert.True(Mgr.taskStatus);
		Run(1.1f);
		Assert.False(Mgr.taskStatus);
		Assert.Equal(GameStateManager.GameState.Normal, Main.stateMgr.getCurrState());
		Assert.True(Mgr.CheckFinishTask("101", "1001"));
		Assert.Equal("1002", Assert.Single(Mgr.GetZhuTaskSave()).partid);
		// its area starts the next part: its fight node waits 2 s, then its last node ends the quest
		WalkInto("TaskArea1002");
		Assert.True(Mgr.fightConditionCheck);
		Run(3f);
		Assert.True(Mgr.CheckFinishTask("101", "1002"));
		Assert.Empty(Mgr.GetZhuTaskSave());
		Assert.True(UnityHost.Errors.Count == 0, string.Join("\n", UnityHost.Errors));
	}

	[Fact]
	public void CheatSetsThePartAndFightWaitResumesAtItsNode()
	{
		Idle();
		GameObject panel = new GameObject("CheatTask");
		UIInput input = Child<UIInput>(panel, "TaskInput");
		CheatTask cheat = panel.AddComponent<CheatTask>();
		cheat.InitAwake();
		input.text = "101-1002";
		cheat.StartAddTask(0);
		Assert.True(CanStart("101-1002"));
		Assert.False(CanStart("101-1001"));

		// the fight node ends the run; its time condition (2 s) resumes the part at node 102
		Start("101-1002");
		Assert.False(Mgr.taskStatus);
		Assert.True(Mgr.fightConditionCheck);
		Assert.False(CanStart("101-1002"));
		Run(1f);
		Assert.False(Mgr.taskStatus);
		Run(1.1f);
		Assert.True(Mgr.taskStatus);
		Run(0.6f);
		Assert.False(Mgr.taskStatus);
		Assert.True(Mgr.CheckFinishTask("101", "1002"));
		Assert.Empty(Mgr.GetZhuTaskSave());
		Assert.False(Mgr.fightConditionCheck);
	}

	[Fact]
	public void JoinedSuccessorsRunTogetherAndJumpPicksThePart()
	{
		Idle();
		AddTask("102", new[] { "2001", "2002", "2003" },
			Node("101", TaskNodeType.ConCurrent, "102-103"), Wait("102", 0.5f, ""), Wait("103", 1.5f, "104"),
			Node("104", TaskNodeType.Tiaozhuan, "2003"));
		Start("102-2001");
		Run(0.7f);
		Mgr.GoNext("102", "");
		Assert.True(Mgr.taskStatus);
		Run(1f);
		Assert.False(Mgr.taskStatus);
		Assert.True(Mgr.CheckFinishTask("102", "2001"));
		Assert.True(CanStart("102-2003"));
		Assert.False(CanStart("102-2002"));
	}

	[Fact]
	public void ConditionGatesTheFirstPart()
	{
		Idle();
		OneTaskConditionData done1001 = Table<TaskConditionData>("TaskCondition").AllTaskConditionDt[0];
		done1001.id = "7";
		done1001.finishZhiTaskId = "101-1001";
		Mgr.checkCondition.InitCondition(new List<OneTaskConditionData> { done1001 });
		AddTask("501", new[] { "5001" }, Wait("101", 0f, ""));
		Mgr.getBigtaskObj("501").allParts[0].conditionId = "7";
		Assert.False(CanStart("501-5001"));
		Assert.Null(Mgr.getBigtaskObj("999"));
		Mgr.AddTestFinishTask("101", "1001");
		Assert.True(CanStart("501-5001"));
		Assert.False(CanStart("501"));
		Assert.False(CanStart("501-5002"));
		// a range over parts that lead back to its first part: the saved part in the loop is in it, one outside it is not
		OneTaskConditionData range = Table<TaskConditionData>("TaskCondition").AllTaskConditionDt[0];
		range.id = "8";
		range.taskRang = "102-2001|102-2004";
		Mgr.checkCondition.InitCondition(new List<OneTaskConditionData> { range });
		AddTask("102", new[] { "2001", "2002", "2003" }, Wait("101", 0f, ""));
		Mgr.getBigtaskObj("102").allParts[0].nextid = "2002";
		Mgr.getBigtaskObj("102").allParts[1].nextid = "2001";
		AddTask("502", new[] { "5002" }, Wait("101", 0f, ""));
		Mgr.getBigtaskObj("502").allParts[0].conditionId = "8";
		Mgr.AddTestTask("102", "2002");
		Assert.True(CanStart("502-5002"));
		Mgr.AddTestTask("102", "2003");
		Assert.False(CanStart("502-5002"));
	}

	[Fact]
	public void JoiningRaisesFavorabilityWhichPicksTheBranch()
	{
		Idle();
		MainTaskNode join = new MainTaskNode { id = "101", nodeType = TaskNodeType.TalkOption, addFdtype = TalkOptionAddType.joinTeam,
			nextid = "104", npcFdValues = new List<string> { "4|3" } };
		MainTaskNode compare = Node("104", TaskNodeType.FriendlyCompare, "103");
		compare.Favorability.Add(new FriendsValue { nxtnodeid = "102",
			requirement = new List<Requirement> { new Requirement { type = "0", firistid = "4", haogan = "10" } } });
		AddTask("102", new[] { "2001" }, join, compare, Wait("102", 0f, ""), Node("103", TaskNodeType.Quit, ""));
		Start("102-2001");
		Assert.False(Mgr.taskStatus);
		Assert.False(Mgr.CheckFinishTask("102", "2001"));
		Main.actorMgr.ChangeFavorability(FavorabilityType.ZhaoHeXian, 4);
		Start("102-2001");
		Run(0.1f);
		Assert.True(Mgr.CheckFinishTask("102", "2001"));
		Assert.Equal(10, Main.actorMgr.GetFavorability(FavorabilityType.ZhaoHeXian));
	}

	[Fact]
	public void SolvedLevelResumesAtTheConditionsNode()
	{
		Idle();
		MainTaskNode fight = Node("101", TaskNodeType.Fight, "");
		fight.conditions.Add(new FightCondition { type = Endfight.level, ntid = "102" });
		AddTask("102", new[] { "2001" }, fight, Wait("102", 0f, ""));
		Start("102-2001");
		Run(0.5f);
		Assert.False(Mgr.taskStatus);
		Assert.False(Mgr.CheckFinishTask("102", "2001"));
		// a node left from an earlier resume must not be where the level resumes
		Mgr.curNodeId = "101";
		Mgr.FinishLevel();
		Run(0.2f);
		Assert.True(Mgr.CheckFinishTask("102", "2001"));
	}

	[Fact]
	public void SkippedStoryPassesTalkAndWaitForOneRun()
	{
		Idle();
		Mgr.breakTaskCs.SetBreakType(BreakTaskType.Skip);
		Start("101-1001");
		UnityHost.RunFrame();
		Assert.Equal("去找赵鹤仙。", Option(0).text);
		Run(0.4f);
		Click(0);
		Assert.True(Mgr.CheckFinishTask("101", "1001"));
		Assert.Equal(BreakTaskType.None, Mgr.breakTaskCs.getBreakType());
	}

	[Fact]
	public void VerseAnswerPicksTheBranch()
	{
		Idle();
		MainTaskNode answer = new MainTaskNode { id = "101", nodeType = TaskNodeType.Answer, firstid = "102", secondid = "103",
			allNodeStr = "101_1001_101~1", allNodeStr2 = "101_1001_102~1" };
		AddTask("102", new[] { "2001" }, answer, Wait("102", 0f, ""), Node("103", TaskNodeType.Quit, ""));
		Start("102-2001");
		TaskShiCiSelected verse = GameObject.Find("TaskTalkUI").GetComponent<TaskShiCiSelected>();
		UIInput input = verse.GetComponentInChildren<UIInput>();
		input.text = "再歇一会儿。";
		verse.SureOnClick();
		Assert.False(Mgr.CheckFinishTask("102", "2001"));
		Start("102-2001");
		Assert.True(verse.gameObject.activeSelf);
		input.text = " 去找赵鹤仙。";
		verse.SureOnClick();
		Run(0.1f);
		Assert.True(Mgr.CheckFinishTask("102", "2001"));
	}

	[Fact]
	public void NpcBubbleSpeaksItsLinesThenGoes()
	{
		Main.actorMgr.CreateActor(new Vector3(0f, 0f, 5f), 10200, 0, 0, "npc10200");
		List<int> chat = new List<int> { 2 };
		Assert.True(Main.chat.CheckChat(chat));
		Assert.False(Main.chat.CheckChat(new List<int> { 99 }));
		Main.chat.StarChat(chat);
		UnityHost.RunFrame();
		NpcTalkAutoWindowTest bubble = Main.uiMgr.windowpanel.GetComponentInChildren<NpcTalkAutoWindowTest>();
		Assert.Equal("此地不宜久留。", bubble.text.text);
		Assert.False(Main.chat.CheckChat(chat));
		Run(3.1f);
		Assert.Equal("走吧。", bubble.text.text);
		Run(3.2f);
		Assert.True(bubble == null);
		Assert.True(Main.chat.CheckChat(chat));
	}

	[Fact]
	public void TaskWindowListsPartsThatGoThroughTheArchive()
	{
		Idle();
		Mgr.AddTestFinishTask("101", "1001");
		Mgr.AddTestTask("101", "1002");
		TaskArchive saved = (TaskArchive)Main.DeepClone(Mgr.getTaskData());
		Mgr.setTaskData(null);
		Assert.False(CanStart("101-1002"));
		Mgr.setTaskData(saved);
		// Q opens the task window
		Press(KeyCode.Q);
		GameObject panel = GameObject.Find("TaskPanel");
		Assert.Equal("初入天人教 总坛之战", panel.transform.Find("CurrentTaskUI/TaskTitle").GetComponent<UILabel>().text);
		panel.GetComponent<TaskWindow>().SetTaskActive();
		Assert.Equal("初入天人教 总坛醒来", panel.transform.Find("FinishTaskUI/TaskTitle").GetComponent<UILabel>().text);
	}

	[Fact]
	public void NpcClickChatsAndAreaEntryStartsTheQuest()
	{
		Idle();
		Actor hero = Main.actorMgr.GetMajor();
		Actor npc = Main.actorMgr.CreateActor(hero.moveCtrl.GetPosition() + Vector3.forward, 10200, 0, 0, "npc10200");
		ActorTriggerTask trigger = npc.GetObject().AddComponent<ActorTriggerTask>();
		trigger.taskid.Add("101-1002");
		trigger.ChatIdLst.Add(2);
		Assert.True(trigger.IsCanJiaoHu());
		trigger.TriggerTask();
		Assert.False(Mgr.taskStatus);
		Assert.False(Main.chat.CheckChat(trigger.ChatIdLst));
		// the level's area starts its part for the hero only
		npc.moveCtrl.MoveTo(GameObject.Find("TaskArea1001").transform.position);
		Run(1.5f);
		Assert.False(Mgr.taskStatus);
		WalkInto("TaskArea1001");
		Assert.True(Mgr.taskStatus);
		Assert.False(trigger.IsCanJiaoHu());
	}

	[Fact]
	public void BlackScreenNarrationShowsTextThenGoesOn()
	{
		Idle();
		MainTaskNode card = Node("101", TaskNodeType.NewTalk, "");
		card.allNodeStr = "101~2";
		card.times = 1f;
		AddTask("102", new[] { "2001" }, card);
		Start("102-2001");
		Run(3.2f);
		Assert.Equal("在总坛里四处看看。", GameObject.Find("TweenScreen(Clone)").transform.Find("Camera/Panel/CenterLabel").GetComponent<UILabel>().text);
		Assert.True(Mgr.taskStatus);
		Run(1.2f);
		Assert.True(Mgr.CheckFinishTask("102", "2001"));
	}

	[Fact]
	public void StagingMovesTheHeroAndTheShotEndsWithItsClip()
	{
		Idle();
		MainTaskNode move = Node("101", TaskNodeType.Move, "102");
		move.NpcMoveList.Add(new NpcMove { Npcid = "10100", Pos = new Vector3(3f, 0f, 4f) });
		MainTaskNode shot = Node("102", TaskNodeType.Camera, "103");
		shot.cameraAni = "TRJZT_Cam01";
		AddTask("102", new[] { "2001" }, move, shot, Wait("103", 0f, ""));
		// the clip's length as the scene's art has it
		Main.GameMainCamera.animation["TRJZT_Cam01"].length = 5f;
		Start("102-2001");
		Run(4f);
		Assert.InRange(Vector3.Distance(Main.actorMgr.GetMajor().moveCtrl.GetPosition(), new Vector3(3f, 0f, 4f)), 0f, 0.5f);
		// the shot holds the camera until its clip ends, then the next node runs
		Assert.Equal(CameraMode.None, Main.cameraMgr.GetCameraV());
		Assert.False(Mgr.CheckFinishTask("102", "2001"));
		Run(5f);
		Assert.True(Mgr.CheckFinishTask("102", "2001"));
		Assert.Equal(CameraMode.Free, Main.cameraMgr.GetCameraV());
	}

	// A head turn for an NPC who isn't in the level, then for one whose model has no neck: the part goes on.
	[Fact]
	public void HeadTurnWithoutItsNpcOrNeckGoesOn()
	{
		Idle();
		Main.actorMgr.CreateActor(new Vector3(0f, 0f, 5f), 10200, 0, 0, "npc10200");
		MainTaskNode gone = Node("101", TaskNodeType.shakeHead, "102");
		gone.npcid = "20700";
		MainTaskNode still = Node("102", TaskNodeType.shakeHead, "103");
		still.npcid = "10200";
		AddTask("102", new[] { "2001" }, gone, still, Wait("103", 0.5f, ""));
		Start("102-2001");
		Run(1f);
		Assert.True(Mgr.CheckFinishTask("102", "2001"));
		Assert.Empty(UnityHost.Errors);
	}

	// The story's blast throws the NPC 7.5 m forward and hides it; shown again, the next blast throws it as far.
	[Fact]
	public void EachBlastThrowsTheNpcItsFullDistance()
	{
		Idle();
		Actor npc = Main.actorMgr.CreateActor(new Vector3(0f, 0f, 5f), 21300, 0, 0, "npc21300");
		Animation ani = npc.GetObject().GetComponentInChildren<Animation>() ?? npc.GetObject().AddComponent<Animation>();
		ani["zibao"].length = 3f;
		MainTaskNode blast = new MainTaskNode { id = "101", nodeType = TaskNodeType.ModelControl, nextid = "102",
			scenename = SceneName.TianRenJiaoZongTan, scenemodel = SceneModel.TianRenJiaoZongTan_ZiBao };
		MainTaskNode again = new MainTaskNode { id = "103", nodeType = TaskNodeType.ModelControl, nextid = "104",
			scenename = SceneName.TianRenJiaoZongTan, scenemodel = SceneModel.TianRenJiaoZongTan_ZiBao };
		AddTask("102", new[] { "2001" }, blast, Wait("102", 3f, "103"), again, Wait("104", 3f, ""));
		Start("102-2001");
		Run(2.8f);
		Assert.True(npc.IsHide());
		Assert.InRange(npc.moveCtrl.GetPosition().z, 12.4f, 12.7f);
		Main.actorMgr.DisplayActor(21300);
		npc.moveCtrl.SetPosition(new Vector3(0f, 0f, 5f));
		Run(3f);
		Assert.True(npc.IsHide());
		Assert.InRange(npc.moveCtrl.GetPosition().z, 12.4f, 12.7f);
	}

	// A jump to the level, then its door: the level's own entry leaves the step after the jump alone.
	[Fact]
	public void StepRightAfterAJumpOpensTheDoor()
	{
		Idle();
		MainTaskNode jump = new MainTaskNode { id = "101", nodeType = TaskNodeType.SceneJump, nextid = "102", scenename = SceneName.LuoYingZhen, allNodeStr = "1" };
		MainTaskNode open = new MainTaskNode { id = "102", nodeType = TaskNodeType.ModelControl, scenename = SceneName.LuoYingZhen, scenemodel = SceneModel.lyz_Men };
		AddTask("102", new[] { "2001" }, jump, open);
		Start("102-2001");
		Run(20f);
		Assert.Equal("LuoYingZhen", Application.loadedLevelName);
		Assert.True(Mgr.CheckFinishTask("102", "2001"));
	}

	[Fact]
	public void FiveDevicePuzzleRaisesTheBridge()
	{
		Idle();
		LoadLevel("WuXianChi");
		AddLevelTask(SceneName.WuXianChi, SceneModel.wxc_Qiao);
		for (int i = 0; i < 5; i++)
		{
			GameObject.Find("01_Private/Other/DiaoXiang/WDJ_diaoxiangdizuo0" + i).GetComponent<WXCMouseEvent>().LeftClicked();
			// a click on another device while this one turns or its teams fight changes nothing
			if (i == 0)
			{
				GameObject.Find("01_Private/Other/DiaoXiang/WDJ_diaoxiangdizuo01").GetComponent<WXCMouseEvent>().LeftClicked();
			}
			Run(5.5f);
			if (i == 0)
			{
				GameObject.Find("01_Private/Other/DiaoXiang/WDJ_diaoxiangdizuo01").GetComponent<WXCMouseEvent>().LeftClicked();
			}
			// each device sends two teams
			KillEnemies();
			KillEnemies();
			Assert.Equal(i == 4, Main.leveMgr.WXC.GetSaveData().state == LevelState.finish);
		}
		// the task goes on once the five bridge pieces have risen one after another
		Assert.True(Mgr.taskStatus);
		Run(9f);
		Assert.True(Mgr.CheckFinishTask("102", "2001"));
		Assert.True(GameObject.Find("01_Private/Path/ShiQiao/QiaoDun4").transform.position.y > 3f);
	}

	[Fact]
	public void EightSlabPuzzleOpensTheStoneDoor()
	{
		Idle();
		LoadLevel("LuoYingZhen");
		AddLevelTask(SceneName.LuoYingZhen, SceneModel.lyz_Men);
		// a wrong slab sends the losing team and the count stays
		Main.leveMgr.LYZ.SetMoveStone("LYZ_jiguanzi05");
		Run(3f);
		KillEnemies();
		Assert.Equal(0, Main.leveMgr.LYZ.GetSaveData().curSBXuHao);
		for (int i = 0; i < 8; i++)
		{
			Main.leveMgr.LYZ.SetMoveStone("LYZ_jiguanzi0" + i);
			Run(3f);
			KillEnemies();
		}
		Assert.Equal(LevelState.finish, Main.leveMgr.LYZ.GetSaveData().state);
		Assert.True(Mgr.taskStatus);
		Run(16f);
		Assert.True(Mgr.CheckFinishTask("102", "2001"));
	}

	// A press on a slab sinks it: a wrong one sends the losing team, the right one its team and the puzzle moves on.
	[Fact]
	public void PressedSlabSendsItsTeam()
	{
		Idle();
		LoadLevel("LuoYingZhen");
		foreach (int i in new[] { 5, 0 })
		{
			GameObject.Find("01_Private/Path/LYZ_jiguanzi0" + i).SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			Run(3f);
			KillEnemies();
			Assert.Equal(i == 0 ? 1 : 0, Main.leveMgr.LYZ.GetSaveData().curSBXuHao);
		}
		// the team dead, the fight is over: Q opens the task window
		Assert.Equal(GameStateManager.GameState.Normal, Main.stateMgr.getCurrState());
		Press(KeyCode.Q);
		Assert.True(GameObject.Find("UI Root").transform.Find("TaskPanel").gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// A weather node, then a clip for the hero; the next part's place is marked on the mini map.
	[Fact]
	public void WeatherAndClipNodesRunAndTheNextPartIsMarked()
	{
		Idle();
		string level = Application.loadedLevelName;
		GameObject weather = GameObject.Find("Weather") ?? new GameObject("Weather");
		GameObject rain = Child<Transform>(weather, "2").gameObject;
		GameObject sun = Child<Transform>(weather, "1").gameObject;
		Actor hero = Main.actorMgr.GetMajor();
		Animation ani = hero.GetObject().GetComponentInChildren<Animation>() ?? hero.GetObject().AddComponent<Animation>();
		ani["wave"].length = 1f;
		MainTaskNode sky = Node("101", TaskNodeType.Weather, "102");
		sky.sceneNameLst.Add(level);
		sky.WeatherID = 2;
		MainTaskNode clip = Node("102", TaskNodeType.Animation, "");
		clip.npcid = hero.GetID().ToString();
		clip.ani = "wave";
		AddTask("102", new[] { "2001", "2002" }, sky, clip);
		MainTaskData next = Mgr.getBigtaskObj("102").allParts[1];
		Mgr.getBigtaskObj("102").allParts[0].nextid = "2002";
		next.sceneName = level;
		next.posX = 5f;
		Start("102-2001");
		Run(0.2f);
		Assert.True(rain.activeSelf);
		Assert.False(sun.activeSelf);
		Assert.True(ani.IsPlaying("wave"));
		Assert.True(Mgr.CheckFinishTask("102", "2001"));
		Assert.Equal(5f, GameObject.Find("TaskPoint102_2002").transform.position.x);
	}
}
