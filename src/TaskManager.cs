using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 任务管理: the task chains by id, one shared Task per node type, the part that runs now and its
/// active nodes, fight waits, and the saved progress (current part of each task, finished parts).
/// </summary>
public class TaskManager
{
	public bool taskStatus;
	public string curNodeId = string.Empty;
	public bool fightConditionCheck;
	public bool ignoreFight;
	public BreakTaskState breakTaskCs = new BreakTaskState();
	public ChecktaskCondition checkCondition = new ChecktaskCondition();

	private TriggerGame triggerGame = new TriggerGame();
	private UpdateTaskUI updateTaskUI = new UpdateTaskUI();
	//task id -> TaskChain (arrCurTaskPart: part id -> MainTaskData)
	private Hashtable taskChains = new Hashtable();
	//condition id -> "task-part" that carries it
	private Hashtable conditionParts = new Hashtable();
	private Hashtable typeTasks = new Hashtable();
	private List<TaskSaveData> curTaskLst = new List<TaskSaveData>();
	private List<TaskSaveData> finishTaskLst = new List<TaskSaveData>();
	private List<Task> runTaskLst = new List<Task>();
	private List<TaskNodeType> delTaskLst = new List<TaskNodeType>();
	private TaskSaveData curTask;
	private MainTaskData curPart;
	private Hashtable curNodes = new Hashtable();
	//nodes started and not yet finished
	private List<string> activeNodes = new List<string>();
	//a scene jump node stays active until the new scene is entered, then its successors run
	private string jumpNodeId;
	private string jumpNextId;
	private bool newGame;
	//the scene was entered: the next Update resumes the part
	private bool entered;
	private string qiYuNpcId = string.Empty;
	private List<string> hideNpcLst = new List<string>();

	public TaskManager()
	{
		typeTasks[TaskNodeType.Talk] = new TalkTask();
		typeTasks[TaskNodeType.TalkOption] = new TalkOptionTask();
		typeTasks[TaskNodeType.NewTalk] = new NewTalkTask();
		typeTasks[TaskNodeType.Move] = new ActorMoveTask();
		typeTasks[TaskNodeType.screenOrtime] = new ScreenOrTimeTask();
		typeTasks[TaskNodeType.shakeHead] = new ShakeHeadTask();
		typeTasks[TaskNodeType.Answer] = new AnswerTask();
		typeTasks[TaskNodeType.Camera] = new CameraTask();
		typeTasks[TaskNodeType.ModelControl] = new ModelControlTask();
		typeTasks[TaskNodeType.Animation] = new AnimationTask();
		typeTasks[TaskNodeType.ChangeAI] = new ChangeAITask();
		typeTasks[TaskNodeType.ChangeTeam] = new ChangeTeamTask();
		typeTasks[TaskNodeType.ConCurrent] = new ConCurrent();
		typeTasks[TaskNodeType.FightBlok] = new FightBlokTask();
		typeTasks[TaskNodeType.FriendlyCompare] = new FriendlyCompareTask();
		typeTasks[TaskNodeType.Goods] = new GoodsTask();
		typeTasks[TaskNodeType.HideActor] = new HideActorTask();
		typeTasks[TaskNodeType.InitActor] = new InitActorTask();
		typeTasks[TaskNodeType.InitTeam] = new InitTeamTask();
		typeTasks[TaskNodeType.JingShen] = new JingShenTask();
		typeTasks[TaskNodeType.Music] = new MusicTask();
		typeTasks[TaskNodeType.NpcCamera] = new NpcCameraTask();
		typeTasks[TaskNodeType.NpcFollow] = new NpcFollowTask();
		typeTasks[TaskNodeType.Quit] = new QuitTask();
		typeTasks[TaskNodeType.SceneJump] = new SceneJumpTask();
		typeTasks[TaskNodeType.SceneOpenState] = new SceneOpenStateTask();
		typeTasks[TaskNodeType.ShowHideItems] = new ShowHideItemsTask();
		typeTasks[TaskNodeType.ShowNpc] = new ShowNpcTask();
		typeTasks[TaskNodeType.Tiaozhuan] = new TiaozhuanPart();
		typeTasks[TaskNodeType.Weather] = new WeatherTask();
	}

	public void AddTaskChain(List<BigTaskData> tasks)
	{
		foreach (BigTaskData big in tasks)
		{
			TaskChain chain = new TaskChain();
			chain.bigTaskData = big;
			foreach (MainTaskData part in big.allParts)
			{
				chain.arrCurTaskPart[part.id] = part;
				if (part.conditionId != string.Empty)
				{
					conditionParts[part.conditionId] = big.id + "-" + part.id;
				}
			}
			taskChains[big.id] = chain;
		}
	}

	public BigTaskData getBigtaskObj(string taskid)
	{
		TaskChain chain = (TaskChain)taskChains[taskid];
		return chain == null ? null : chain.bigTaskData;
	}

	private MainTaskData GetPart(string taskid, string partid)
	{
		TaskChain chain = (TaskChain)taskChains[taskid];
		return chain == null ? null : (MainTaskData)chain.arrCurTaskPart[partid];
	}

	/// <summary>
	/// Starts the first of the "task-part" ids that may run now. With ignoreFight the part resumes
	/// at curNodeId after its fight.
	/// </summary>
	public void StartTask(List<string> ids)
	{
		foreach (string id in ids)
		{
			TaskSaveData sd;
			MainTaskData part;
			if (CanStart(id, out sd, out part))
			{
				RunPart(id.Split('-')[0], sd, part);
				break;
			}
		}
		ignoreFight = false;
	}

	public bool CheckWhetherTask(List<string> ids)
	{
		foreach (string id in ids)
		{
			TaskSaveData sd;
			MainTaskData part;
			if (CanStart(id, out sd, out part))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Nothing starts while a part runs. A part may run when it is not finished and is its task's
	/// current part (not past due, not waiting for a fight unless resuming it), or the first part
	/// of a task not yet taken. A first part must pass its condition, except on a resume.
	/// </summary>
	private bool CanStart(string id, out TaskSaveData sd, out MainTaskData part)
	{
		sd = null;
		part = null;
		string[] arr = id.Split('-');
		if (taskStatus || arr.Length < 2)
		{
			return false;
		}
		part = GetPart(arr[0], arr[1]);
		if (part == null || CheckFinishTask(arr[0], arr[1]))
		{
			return false;
		}
		bool first = getBigtaskObj(arr[0]).allParts[0] == part;
		sd = GetCurTask(arr[0], arr[1]);
		if (sd != null)
		{
			if (sd.isPastDue || (sd.conditions.Count > 0 && !ignoreFight))
			{
				return false;
			}
			if (ignoreFight)
			{
				return true;
			}
		}
		else if (!first || HasTask(arr[0]))
		{
			return false;
		}
		return !first || checkCondition.CheckCd(part.conditionId);
	}

	private void RunPart(string taskid, TaskSaveData sd, MainTaskData part)
	{
		if (sd == null)
		{
			sd = NewSave(getBigtaskObj(taskid), part);
			curTaskLst.Add(sd);
		}
		// A part the save trigger table lists is autosaved as it starts (not when it resumes).
		if (!ignoreFight)
		{
			Main.archiveMgr.AutoSave(sd.taskid, sd.partid);
		}
		curTask = sd;
		curPart = part;
		curNodes.Clear();
		foreach (MainTaskNode node in part.nodeList)
		{
			curNodes[node.id] = node;
		}
		activeNodes.Clear();
		jumpNextId = null;
		taskStatus = true;
		updateTaskUI.removePromptTask(sd.taskid, sd.partid);
		updateTaskUI.UpdateTaskPromt();
		EnterTaskUI();
		if (ignoreFight)
		{
			ignoreFight = false;
			sd.conditions.Clear();
			RunNodes(curNodeId);
		}
		else
		{
			RunNodes(part.nodeList.Count > 0 ? part.nodeList[0].id : string.Empty);
		}
	}

	private void EnterTaskUI()
	{
		Main.stateMgr.setCurrState(GameStateManager.GameState.Talking);
		Main.actorMgr.OpenUI();
		FightUIInterface.CurrentTaskStates(true);
		FightUIInterface.SetHideMainUI();
	}

	/// <summary>
	/// Starts the '-' joined successors together; a part id jumps to that part. The part ends when
	/// no node of it is left active.
	/// </summary>
	private void RunNodes(string nextid)
	{
		MainTaskData part = curPart;
		List<string> ids = new List<string>();
		if (nextid != string.Empty)
		{
			ids.AddRange(nextid.Split('-'));
		}
		foreach (string id in ids)
		{
			if (GameData.ReadInt(id) >= TaskConfigure.zhuPartIdMin)
			{
				EndPart(id);
				return;
			}
		}
		// All are marked active first, so one finishing at once does not end the part early.
		activeNodes.AddRange(ids);
		foreach (string id in ids)
		{
			if (curPart != part)
			{
				return;
			}
			ExecNode(id);
		}
		if (curPart == part && activeNodes.Count == 0)
		{
			EndPart(string.Empty);
		}
	}

	private void ExecNode(string id)
	{
		MainTaskNode node = (MainTaskNode)curNodes[id];
		if (node == null)
		{
			Debug.LogError("not have task node id:" + id);
			activeNodes.Remove(id);
			return;
		}
		if (node.nodeType == TaskNodeType.Fight)
		{
			WaitFight(node);
			return;
		}
		Task task = (Task)typeTasks[node.nodeType];
		// Types with an Update join the running list before Exec, which may already queue their removal.
		if (node.nodeType == TaskNodeType.Move || node.nodeType == TaskNodeType.screenOrtime
			|| node.nodeType == TaskNodeType.shakeHead || (node.nodeType == TaskNodeType.Talk && node.npcids != string.Empty))
		{
			delTaskLst.Remove(node.nodeType);
			if (!runTaskLst.Contains(task))
			{
				runTaskLst.Add(task);
			}
		}
		task.Exec(node);
	}

	/// <summary>
	/// Fight node: the part stops so the player can fight; TriggerGame resumes it when a
	/// condition is met.
	/// </summary>
	private void WaitFight(MainTaskNode node)
	{
		curTask.conditions.Clear();
		foreach (FightCondition c in node.conditions)
		{
			curTask.conditions.Add(new FightCondition { type = c.type, troopid = c.troopid, npcIds = c.npcIds,
				npcId = c.npcId, blood = c.blood, times = c.times, ntid = c.ntid });
		}
		SceneName scene = node.scenename;
		if (scene == SceneName.None || scene == SceneName.Null || scene == SceneName.CurrentScene)
		{
			System.Enum.TryParse(Main.sceneMgr.GetCurrSceneName(), out scene);
		}
		curTask.sceneName = scene;
		EndRun();
	}

	/// <summary>
	/// "" takes the node's own nextid, "-1" ends the run without finishing the part, a part id
	/// jumps to that part. Reports for nodes that are not active are ignored.
	/// </summary>
	public void GoNext(string curid, string nextid)
	{
		if (curPart == null || !activeNodes.Contains(curid))
		{
			return;
		}
		activeNodes.Remove(curid);
		MainTaskNode node = (MainTaskNode)curNodes[curid];
		if (nextid == string.Empty && node != null)
		{
			nextid = node.nextid;
		}
		if (nextid == "-1")
		{
			EndRun();
			return;
		}
		if (node != null && node.nodeType == TaskNodeType.SceneJump && nextid != string.Empty
			&& node.scenename.ToString() != Application.loadedLevelName)
		{
			activeNodes.Add(curid);
			jumpNodeId = curid;
			jumpNextId = nextid;
			return;
		}
		RunNodes(nextid);
	}

	/// <summary>
	/// The part is done: it moves to the finished list and its successors (the jump part, else
	/// its nextid) become current. A finished main task hands on to the next by posnum.
	/// </summary>
	private void EndPart(string jumpId)
	{
		TaskSaveData sd = curTask;
		MainTaskData part = curPart;
		BigTaskData big = getBigtaskObj(sd.taskid);
		curTaskLst.Remove(sd);
		finishTaskLst.Add(sd);
		string next = jumpId != string.Empty ? jumpId : part.nextid;
		if (next != string.Empty)
		{
			foreach (string pid in next.Split('-'))
			{
				AddCurPart(big, GetPart(big.id, pid));
			}
		}
		else if (IsZhuTask(big.id))
		{
			BigTaskData nextBig = null;
			foreach (TaskChain chain in taskChains.Values)
			{
				BigTaskData b = chain.bigTaskData;
				if (IsZhuTask(b.id) && b.posnum > big.posnum && b.allParts.Count > 0 && (nextBig == null || b.posnum < nextBig.posnum))
				{
					nextBig = b;
				}
			}
			if (nextBig != null && !HasTask(nextBig.id))
			{
				AddCurPart(nextBig, nextBig.allParts[0]);
			}
		}
		EndRun();
		checkCondition.CheckPastTask(curTaskLst);
	}

	private void AddCurPart(BigTaskData big, MainTaskData part)
	{
		if (part == null || GetCurTask(big.id, part.id) != null || CheckFinishTask(big.id, part.id))
		{
			return;
		}
		TaskSaveData sd = NewSave(big, part);
		curTaskLst.Add(sd);
		updateTaskUI.addPromptTask(GetPrompt(sd));
	}

	private void EndRun()
	{
		taskStatus = false;
		curTask = null;
		curPart = null;
		activeNodes.Clear();
		jumpNextId = null;
		// A story skip lasts for one run.
		if (breakTaskCs.getBreakType() != BreakTaskType.None)
		{
			breakTaskCs.SetBreakType(BreakTaskType.None);
		}
		fightConditionCheck = HasFight();
		Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
		FightUIInterface.CurrentTaskStates(false);
		FightUIInterface.SetMainWindow(true);
		if (Main.cameraMgr != null)
		{
			Main.cameraMgr.StopCameraAni();
		}
		updateTaskUI.UpdateTaskPromt();
	}

	public void DelTaskList(TaskNodeType type)
	{
		if (!delTaskLst.Contains(type))
		{
			delTaskLst.Add(type);
		}
	}

	public void Update()
	{
		if (entered)
		{
			entered = false;
			ResumeAfterEntry();
		}
		foreach (TaskNodeType type in delTaskLst)
		{
			runTaskLst.Remove((Task)typeTasks[type]);
		}
		delTaskLst.Clear();
		// A copy: the Updates finish nodes, which can start others.
		foreach (Task task in runTaskLst.ToArray())
		{
			task.Update();
		}
		if (fightConditionCheck && !taskStatus)
		{
			foreach (TaskSaveData sd in curTaskLst.ToArray())
			{
				if (sd.conditions.Count > 0)
				{
					triggerGame.Update(sd);
				}
				if (!fightConditionCheck)
				{
					break;
				}
			}
		}
	}

	public void EnterScene()
	{
		hideNpcLst.Clear();
		checkCondition.CheckSceneCondition();
		List<MiniMapTaskPos> prompts = new List<MiniMapTaskPos>();
		foreach (TaskSaveData sd in curTaskLst)
		{
			if (sd.sceneNameStr != string.Empty && !sd.isPastDue)
			{
				prompts.Add(GetPrompt(sd));
			}
		}
		updateTaskUI.TaskPrompt(prompts);
		updateTaskUI.UpdateTaskPromt();
		fightConditionCheck = HasFight();
		entered = true;
	}

	// The jumped part goes on (or a new game starts) once the scene's whole entry has run: the
	// level's own entry would undo a step taken before it.
	private void ResumeAfterEntry()
	{
		if (jumpNextId != null && curPart != null)
		{
			string next = jumpNextId;
			jumpNextId = null;
			activeNodes.Remove(jumpNodeId);
			EnterTaskUI();
			RunNodes(next);
		}
		else if (newGame)
		{
			// A new game starts the first main task in the first scene.
			newGame = false;
			BigTaskData first = null;
			foreach (TaskChain chain in taskChains.Values)
			{
				BigTaskData b = chain.bigTaskData;
				if (IsZhuTask(b.id) && b.allParts.Count > 0 && (first == null || b.posnum < first.posnum))
				{
					first = b;
				}
			}
			if (first != null)
			{
				StartTask(new List<string> { first.id + "-" + first.allParts[0].id });
			}
		}
	}

	/// <summary>
	/// True when the next node is an option node, so the talk window stays open for it.
	/// </summary>
	public bool IsShowTalkUI(string id, string nextid)
	{
		return NextIsType(nextid, TaskNodeType.TalkOption);
	}

	public bool CheckNextTalk2(string nextid)
	{
		return NextIsType(nextid, TaskNodeType.NewTalk);
	}

	private bool NextIsType(string nextid, TaskNodeType type)
	{
		foreach (string id in nextid.Split('-'))
		{
			MainTaskNode node = (MainTaskNode)curNodes[id];
			if (node != null && node.nodeType == type)
			{
				return true;
			}
		}
		return false;
	}

	public bool CheckFinishTask(string task, string part)
	{
		return FindSave(finishTaskLst, task, part) != null;
	}

	public bool CheckFinishTaskCondition(string conditionId)
	{
		string taskPart = (string)conditionParts[conditionId];
		if (taskPart == null)
		{
			return false;
		}
		string[] arr = taskPart.Split('-');
		return CheckFinishTask(arr[0], arr[1]);
	}

	public List<TaskSaveData> GetZhuTaskSave()
	{
		List<TaskSaveData> lst = new List<TaskSaveData>();
		foreach (TaskSaveData sd in curTaskLst)
		{
			if (IsZhuTask(sd.taskid))
			{
				lst.Add(sd);
			}
		}
		return lst;
	}

	public List<TaskSaveData> GetCurTaskSave()
	{
		return curTaskLst;
	}

	public List<TaskSaveData> GetFinishTaskSave()
	{
		return finishTaskLst;
	}

	/// <summary>
	/// Cheat: makes the part its task's current part, without running it.
	/// </summary>
	public void AddTestTask(string task, string part)
	{
		MainTaskData data = GetPart(task, part);
		if (data == null)
		{
			return;
		}
		curTaskLst.RemoveAll(sd => sd.taskid == task);
		AddCurPart(getBigtaskObj(task), data);
		updateTaskUI.UpdateTaskPromt();
	}

	public void AddTestFinishTask(string task, string part)
	{
		MainTaskData data = GetPart(task, part);
		if (data == null || CheckFinishTask(task, part))
		{
			return;
		}
		TaskSaveData sd = FindSave(curTaskLst, task, part);
		curTaskLst.Remove(sd);
		finishTaskLst.Add(sd != null ? sd : NewSave(getBigtaskObj(task), data));
	}

	/// <summary>
	/// The puzzle of this scene is solved: level conditions let their waiting parts go on.
	/// </summary>
	public void FinishLevel()
	{
		foreach (TaskSaveData sd in curTaskLst)
		{
			foreach (FightCondition c in sd.conditions)
			{
				if (c.type == Endfight.level)
				{
					c.succeedLevel = true;
				}
			}
		}
	}

	public void SetQiYuClikNpc(string npcId)
	{
		qiYuNpcId = npcId;
	}

	public void addHideNpc(string npcId)
	{
		if (!hideNpcLst.Contains(npcId))
		{
			hideNpcLst.Add(npcId);
		}
	}

	/// <summary>
	/// null starts a new game: all task state is cleared and the first main task starts at the
	/// next scene entry.
	/// </summary>
	public void setTaskData(TaskArchive data)
	{
		curTaskLst = new List<TaskSaveData>();
		finishTaskLst = new List<TaskSaveData>();
		if (data != null)
		{
			curTaskLst.AddRange(data.curTaskLst);
			finishTaskLst.AddRange(data.finishTaskLst);
		}
		newGame = data == null;
		taskStatus = false;
		curTask = null;
		curPart = null;
		activeNodes.Clear();
		runTaskLst.Clear();
		delTaskLst.Clear();
		jumpNextId = null;
		curNodeId = string.Empty;
		ignoreFight = false;
		breakTaskCs.SetBreakType(BreakTaskType.None);
		fightConditionCheck = HasFight();
	}

	public TaskArchive getTaskData()
	{
		TaskArchive data = new TaskArchive();
		data.curTaskLst.AddRange(curTaskLst);
		data.finishTaskLst.AddRange(finishTaskLst);
		return data;
	}

	private TaskSaveData NewSave(BigTaskData big, MainTaskData part)
	{
		TaskSaveData sd = new TaskSaveData();
		sd.taskid = big.id;
		sd.partid = part.id;
		sd.conditionId = part.conditionId;
		sd.taskTitle = big.taskTitle;
		sd.taskMsg = big.taskMsg;
		sd.partTitle = part.partTitle;
		sd.partMsg = part.partMsg;
		sd.sceneNameStr = part.sceneName;
		sd.posX = part.posX;
		sd.posY = part.posY;
		sd.posZ = part.posZ;
		sd.tishi = part.tishi;
		return sd;
	}

	private MiniMapTaskPos GetPrompt(TaskSaveData sd)
	{
		MiniMapTaskPos pos = new MiniMapTaskPos();
		pos.TaskId = GameData.ReadInt(sd.taskid);
		pos.PartId = GameData.ReadInt(sd.partid);
		pos.sceneName = sd.sceneNameStr;
		pos.Pos = new Vector3(sd.posX, sd.posY, sd.posZ);
		return pos;
	}

	private TaskSaveData GetCurTask(string task, string part)
	{
		return FindSave(curTaskLst, task, part);
	}

	private static TaskSaveData FindSave(List<TaskSaveData> lst, string task, string part)
	{
		foreach (TaskSaveData sd in lst)
		{
			if (sd.taskid == task && sd.partid == part)
			{
				return sd;
			}
		}
		return null;
	}

	private bool HasTask(string task)
	{
		return curTaskLst.Exists(sd => sd.taskid == task) || finishTaskLst.Exists(sd => sd.taskid == task);
	}

	private bool HasFight()
	{
		return curTaskLst.Exists(sd => sd.conditions.Count > 0);
	}

	private static bool IsZhuTask(string taskid)
	{
		int id = GameData.ReadInt(taskid);
		return id >= TaskConfigure.zhuTaskIdMin && id <= TaskConfigure.zhuTaskIdMax;
	}
}
