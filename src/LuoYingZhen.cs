/*
 * Runs a floor puzzle of eight stone slabs. Init finds the slabs and their effect children, and
 * records each slot's starting pose and enemy spawn point. It then either builds fresh progress
 * data or restores saved data and reshuffles the unsolved slabs. SetMoveStone starts a slab
 * sinking, and Update, called each frame, lowers the slab and the player together. Update then
 * spawns a victory or losing team, depending on whether that slab is the next one required, and
 * waits for the team to die. Progress lives in dataLst, curSBNum and levelState: SetSaveData must
 * fill them before Init, and GetSaveData hands them back. OpenStoneDoor later drives a two-phase
 * door animation in Update.
 */
using System.Collections;
using System.Collections.Generic;
using System;
public class luoYingZhen
{

	/// <summary>
	/// 骆英阵的状态 完成了以后就不能在移动了
	/// </summary>
	private LevelState levelState;

	/// <summary>
	/// 第一个4星石板的原始位置 每个石板对应的不一样
	/// </summary>
	public class YuanShiPos
	{
		/// <summary>
		/// World position of the slab that starts in this slot; restored solved slabs are placed
		/// 0.22 below it.
		/// </summary>
		public UnityEngine.Vector3 pos;
		public UnityEngine.Vector3 ang;

		/// <summary>
		/// Read from BirthPos0 plus the slot index; CreateTeam spawns that slot's team here.
		/// </summary>
		public UnityEngine.Vector3 teamPos1;
	}

	//每个石板与对应的特效
	private Hashtable JiGuanObjectHs = new Hashtable();

	//每个石板与对应的编号
	private string[] ShiBanName  = new string[]{"LYZ_jiguanzi00","LYZ_jiguanzi01","LYZ_jiguanzi02","LYZ_jiguanzi03","LYZ_jiguanzi04","LYZ_jiguanzi05","LYZ_jiguanzi06","LYZ_jiguanzi07"};

	//每个位置的原始坐标与队伍出生点
	private Hashtable weiZhiPosHs = new Hashtable();

	/// <summary>
	/// isMoving, isfighting and opendooring are tested in that order in Update, so only one phase
	/// advances per frame; SetMoveStone ignores presses while isMoving is set.
	/// </summary>
	private bool isMoving;
	private bool isfighting;
	private bool opendooring;
	/// <summary>
	/// baguamove and shimenmove are the two phases of the door animation, run one after the other
	/// while opendooring is set.
	/// </summary>
	private bool baguamove;
	private bool shimenmove;
	//每个位置对应的战斗区域障碍物ID
	private string[] fightBlock = new string[]{"1","2-3-4","5-6","7-8","9","10-11","12","13-14"};
	//石板落下后 出生的队伍ID
	private int[] teamIDVictoryArr = new int[]{200,210,220,230,240,250,260,270};
	/// <summary>
	/// Both team arrays are indexed by slot (curdata.id), not by slab number: slot 3 spawns 230 on
	/// a correct press and 231 on a wrong one.
	/// </summary>
	private int[] teamIDLoseArr    = new int[]{201,211,221,231,241,251,261,271};
	/// <summary>
	/// Team that Update polls for death; -1 until the first spawn.
	/// </summary>
	private int curTroopId = -1;
	//循环的数据List
	private List<LuoYingZhenOneData> dataLst;

	/// <summary>
	/// Number of the slab that must be pressed next, from 0 to 8; it rises by one per correct
	/// press, so 8 means every slab is solved.
	/// </summary>
	private int curSBNum;


	//被挤走的石板对象 
	private OneShiBanObj curJiGuanObject ;

	//被挤走的的石板数据
	private LuoYingZhenOneData curdata ;

	private UnityEngine.Transform zhujiaoTransform;

	private string preName = string.Empty;//如果还有点击中自己的状态

	/// <summary>
	/// How far the current slab has sunk; set back to 0 when it reaches 0.22.
	/// </summary>
	private float moveDistance = 0;
	
	//每块石板向下移动的速度
	private float speed = 0;

	//加速度
	private float accelerated = 0.01f;

	private Actor zhujiaoActor;

	//开石门剩余角度
	private float baguaxuanzhuanAng = 180;

	private UnityEngine.Transform leftShimen;

	private UnityEngine.Transform rightShimen;

	//门移动的距离
	private float menyidongDistance = 3.55f;
	//门移动的速度
	private float menSpeed = 0.3f;
	//八卦的转动速度
	private float baguaAngSpeed = 60;

	private UnityEngine.Transform lyz_bagua1;

	private UnityEngine.Transform lyz_bagua2;

	/// <summary>
	/// Pause in seconds between the bagua finishing its turn and the doors starting to slide.
	/// </summary>
	private float tapTime = 0.5f;

	/// <summary>
	/// Task id given to OpenStoneDoor; passed to GoNext when the doors finish, then cleared.
	/// </summary>
	private string taskid = string.Empty;


public	luoYingZhen()
	{
	}




	/// <summary>
	/// Expects SetSaveData to have run first, because a null dataLst means a fresh start. Clear
	/// runs first because Hashtable.Add throws on an existing key, and this method adds keys 0 to 7
	/// and every slab name.
	/// </summary>
	public void Init()
	{

		Clear();

		zhujiaoTransform = Main.actorMgr.GetMajor ().moveCtrl.GetTransform ();
		zhujiaoActor = Main.actorMgr.GetMajor();
		//找到场景中的石板 每个对象单独存储一下
		for(int i = 0; i< 8;i++)
		{
			// Same text as ShiBanName[i], so slab objects are keyed by the names FindData and
			// ChangePos use.
			string jgname = "LYZ_jiguanzi0"+i;
			
			UnityEngine.GameObject jgg = UnityEngine.GameObject.Find("01_Private/Path/"+jgname);
			
			UnityEngine.GameObject posTr  = UnityEngine.GameObject.Find("10_DesignLevel/LevelFunc/TeamBirthPos/BirthPos0"+i);

			YuanShiPos ss = new YuanShiPos();
			ss.pos = jgg.transform.position;

			ss.ang = jgg.transform.eulerAngles;

			ss.teamPos1 = posTr.transform.position;

			weiZhiPosHs.Add(i, ss);
			
			OneShiBanObj oneJiGuan = new OneShiBanObj ();
			
			oneJiGuan.ShiBan = jgg;
			
			// GetComponentsInChildren includes the slab's own transform; names matching none of
			// the three effect checks are ignored.
			UnityEngine.Transform[] trss = jgg.GetComponentsInChildren<UnityEngine.Transform> ();
			foreach (UnityEngine.Transform trs in trss)
			{
				if (trs.name == "LYZjg_chongfuguang_E")
				{
					oneJiGuan.chongFuGuang = trs.gameObject;
				}
				else if (trs.name == "LYZjg_CaiBo_E")
				{
					oneJiGuan.caiBo = trs.gameObject;
				}
				else
				{
					string str = trs.name;
					// Only names longer than the 12-character prefix are checked, so a child named
					// exactly LYZjg_guanzi is not taken as the light pillar.
					if(str.Length > 12)
					{
						str = str.Substring(0,12);
						if(str == "LYZjg_guanzi")
						{
							oneJiGuan.guangZi = trs.gameObject;
						}
					}
				}
			}
			
			//存储这个石板
			JiGuanObjectHs.Add(jgname, oneJiGuan);
		}

		leftShimen = UnityEngine.GameObject.Find ("01_Private/Other/LYZ_shandongmen_01").transform;
		rightShimen = UnityEngine.GameObject.Find ("01_Private/Other/LYZ_shandongmen_02").transform;
		lyz_bagua1 = UnityEngine.GameObject.Find ("01_Private/Other/LYZ_shandongmen_02/LYZ_bagua_01").transform;
		lyz_bagua2 = UnityEngine.GameObject.Find ("01_Private/Other/LYZ_shandongmen_01/LYZ_bagua_02").transform;
		//如果上次没有存在数据 就表示刚进入
		if(dataLst == null)
		{
			dataLst = new List<LuoYingZhenOneData>();
			
			curSBNum = 0;//当前石板序号设为0
			
			levelState = LevelState.undone;
			
			for(int i = 0; i< 8; i++)
			{
				// Fresh layout: slot i holds slab i, unsolved (states 0) and not sunk (PosStates
				// 0).
				LuoYingZhenOneData oneData = new LuoYingZhenOneData();
				
				oneData.id = i;
				
				oneData.sbXuHao = i ;
				
				oneData.states = 0;

				oneData.PosStates = 0;

				dataLst.Add(oneData);
			}
		}
		else//如果数据不为空 就是时读取存储的
		{
			//首先就要恢复数据上关于所有石板位置的
			for(int i = 0; i< 8; i++)
			{
				//循环调整上次闯关状态为1的石板的位置 为 上次所在位置
				LuoYingZhenOneData oneData = dataLst[i];

				if(oneData.states == 1)
				{
					// sbXuHao picks which slab object sits in slot i; the pose comes from slot i,
					// lowered by the same 0.22 that Update sinks a slab.
					int sbid = oneData.sbXuHao;
					
					string name = this.ShiBanName[sbid];
					
					UnityEngine.Transform tr = ((OneShiBanObj)JiGuanObjectHs[name]).ShiBan.transform;
					//开启闯关 并且调整为被挤开的位置---------调整到小于动画一个规定的距离
					tr.position = ((YuanShiPos)weiZhiPosHs[i]).pos +  new UnityEngine.Vector3(0,-0.22f,0);
					
					tr.eulerAngles = ((YuanShiPos)weiZhiPosHs[i]).ang;
				}
			}

			//未完成状态 某些石板打开过
			if(levelState != LevelState.finish)
			{
				//重新设置对应序号的变化
				ChangePos(dataLst);
			}
			//完成状态 大石门已经出来了
			else if(levelState == LevelState.finish)
			{
				// Places the bagua and doors straight into their end pose instead of replaying the
				// animation.
				SetFinishDoor();
			}
		}

		//出生后000~003石板的特效设置为 ；004~007的特效全部为重复光 重复光 在来的石板变为光的形状 被挤走的特效为花
		SetStartParticle ();
	}



	/// <summary>
	/// Sets the move stone. 点击石板 石板做动画
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	public void SetMoveStone(string name)
	{
		// A press is ignored while a slab is already sinking.
		if(preName == name || isMoving)
		{
			return ;
		}
		curdata = FindData ( name);
		//在存储的数据中找到这个名字对应的数据 如果这个数据已经在目的地了 直接退出
		// 数据中的目标地是onedata中的 ”sbxuhao" 初始化的时候 石板名 jiguaninObject 恢复存储的位置 与存储的数据中的sbxuhao也一致
		if(curdata.PosStates == 1)
		{
			// PosStates 1 means this slab has already sunk in its slot since the last reshuffle;
			// ChangePos sets it back to 0 for unsolved slots.
			return ;
		}
		
		curJiGuanObject = (OneShiBanObj)JiGuanObjectHs [name];
		//开启花的特效 切换状态 开启移动的标记
		SetParticle (curJiGuanObject, 2, true);
		// The Talking state and StopMoving keep the player still while they sink with the slab in
		// Update.
		Main.stateMgr.setCurrState( GameStateManager.GameState.Talking );

		zhujiaoActor.moveCtrl.StopMoving();

		// The archive manager's allow flag stays false until the spawned team is dead; Update sets
		// it back to true.
		Main.archiveMgr.setAllowFlag(false);

		isMoving = true;

		PlaySound (curJiGuanObject.ShiBan, true);
	}


	public void Update()
	{
		if(isMoving)
		{
			// Speed grows by 0.01 per frame, not per second, and is then scaled by deltaTime: from
			// 0 at 60 fps, the first frame moves about 0.01 × 0.0167 ≈ 0.00017.
			speed = speed + accelerated;
			
			moveDistance = moveDistance + UnityEngine.Time.deltaTime * speed;

			curJiGuanObject.ShiBan.transform.Translate(UnityEngine.Vector3.down * UnityEngine.Time.deltaTime * speed, UnityEngine.Space.World);
			
			// The player is lowered by the same amount so they stay on the slab.
			zhujiaoTransform.transform.Translate(UnityEngine.Vector3.down * UnityEngine.Time.deltaTime * speed, UnityEngine.Space.World);
			
			if(moveDistance >= 0.22f)
			{
				PlaySound (curJiGuanObject.ShiBan, false);

				SetParticle (curJiGuanObject, 2, false);

				SetParticle (curJiGuanObject, 1, false);

				// Obstacle ids come from fightBlock by slot, for example slot 1 passes "2-3-4";
				// they are removed again when the team dies.
				FightAreaShield.GetInstance().SetObstacles(fightBlock[curdata.id],true);

				isMoving = false;
				
				moveDistance = 0;
				
				curdata.PosStates = 1;
				
				// Correct press when the slab number equals the next one required. Example: with
				// curSBNum 2 and slab 2 pressed, the victory team spawns, curSBNum becomes 3, and
				// slabs 3 to 7 are reshuffled over the unsolved slots.
				if(curdata.sbXuHao == curSBNum)
				{
					SetParticle(curJiGuanObject,0,true);
					
					curdata.states = 1;
					//胜利队伍
					int id = teamIDVictoryArr[curdata.id];
					
					CreateTeam(id);
					
					curTroopId = id;
					//判断闯关完成没 
					if(curSBNum < 8)
					{
						curSBNum++;

						ChangePos(dataLst);
					}
				}
				else
				{
					//败者队伍
					int id = teamIDLoseArr[curdata.id];
					
					// A wrong press leaves states and curSBNum unchanged, so the slab stays sunk
					// (PosStates 1) and cannot be pressed again until the next reshuffle.
					CreateTeam(id);
					
					curTroopId = id;
				}				
				isfighting = true;
				
				// Every slab after the first starts sinking from 0.05 instead of 0.
				speed = 0.05f;
				
				Main.stateMgr.setCurrState( GameStateManager.GameState.Fighting ); 
			}
		}
		//如果敌兵已经被干掉了 继续下个关卡 或者直接结束关卡
		else if(isfighting)
		{
			// Checked every frame; this is the only place the fight ends.
			if(Main.actorMgr.IsTeamDead(curTroopId ))
			{
				isfighting = false;
				
				// curSBNum reaches 8 only after the eighth correct slab, so the level completes
				// when that slab's team dies.
				if(curSBNum == 8)
				{
					levelState = LevelState.finish;
					Main.taskMgr.FinishLevel();
				}

				FightAreaShield.GetInstance().SetObstacles(fightBlock[curdata.id],false);

				Main.archiveMgr.setAllowFlag(true);
			}
		}		
		//如果门已经开了的话
		else if(opendooring)
		{
			if(baguamove)
			{
				// Tracks how many of the 180 degrees are left to turn; at 60 degrees per second
				// the bagua turns for about 3 seconds.
				baguaxuanzhuanAng = baguaxuanzhuanAng - UnityEngine.Time.deltaTime * baguaAngSpeed;

				lyz_bagua1.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * baguaAngSpeed, UnityEngine.Space.Self);
				
				lyz_bagua2.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * baguaAngSpeed, UnityEngine.Space.Self);

				if(baguaxuanzhuanAng <= 0)
				{
					baguamove = false;
					shimenmove = true;
					Main.cameraMgr.LYZDoorShakeCamera(true);
				}
			}			
			else if(shimenmove)
			{
				// The camera shake starts when the bagua stops, but the doors wait another 0.5
				// seconds before moving.
				tapTime -=  UnityEngine.Time.deltaTime;
				
				if(tapTime > 0)
				{
					return;
				}

				// 3.55 units at 0.3 per second takes about 11.8 seconds.
				menyidongDistance =  menyidongDistance - UnityEngine.Time.deltaTime * menSpeed;
				
				// Translate without a Space argument moves in local space, so each door slides
				// along its own axis, one up and one down.
				leftShimen.Translate(UnityEngine.Vector3.up * UnityEngine.Time.deltaTime * menSpeed);
				
				rightShimen.Translate(UnityEngine.Vector3.down * UnityEngine.Time.deltaTime * menSpeed);
				
				if(menyidongDistance <= 0)
				{
					UnityEngine.Debug.Log("LPos:"+leftShimen.position);
					UnityEngine.Debug.Log("RPos:"+rightShimen.position);
					UnityEngine.Debug.Log("bagua1:"+lyz_bagua1.eulerAngles);
					UnityEngine.Debug.Log("nagua2:" + lyz_bagua2.eulerAngles);
					Main.cameraMgr.LYZDoorShakeCamera(false);
					shimenmove = false;
					opendooring = false;
					
					// GoNext fires only if OpenStoneDoor was given a non-empty id.
					if(taskid != string.Empty)
					{
						Main.taskMgr.GoNext(taskid,string.Empty);
						taskid = string.Empty;
					}
				}
			}
		}

	}


	/// <summary>
	/// Sets the particle. 0 光柱  1 重复光 2 彩波
	/// </summary>
	/// <param name='num'>
	/// Number.
	/// </param>
	/// <param name="visible">
	/// Visible.
	/// </param>
	private  void SetParticle(OneShiBanObj shiBanObj,int num ,bool visible)
	{
		switch(num)
		{
		case 0:
			shiBanObj.guangZi.SetActive(visible);
			break;
		case 1:
			shiBanObj.chongFuGuang.SetActive(visible);
			break;
		case 2:
			shiBanObj.caiBo.SetActive(visible);
			break;
		// Any other num changes nothing.
		default:
			break;
		}
	}


	/// <summary>
	/// 完整结束的话就是大石门打开了
	/// </summary>
	private void SetFinishDoor()
	{
		// Writes fixed world-space poses for both bagua and both doors at once; used when a
		// finished level is restored.
		lyz_bagua1.eulerAngles = new UnityEngine.Vector3 (90, 158.1f, 0);
		lyz_bagua2.eulerAngles = new UnityEngine.Vector3 (90, 158.1f, 0);
		leftShimen.position = new UnityEngine.Vector3 (253.4f, 89.3f, 147.2f);
		rightShimen.position = new UnityEngine.Vector3 (256, 89.3f, 140.6f);
	}
	
	

	/// <summary>
	/// The spawn point comes from curdata's slot, so curdata must be set before this is called; id
	/// only chooses the team.
	/// </summary>
	private void CreateTeam(int id)
	{
		EnemyTeamBorth.GetInstance().BorthTeam(id,((YuanShiPos)weiZhiPosHs[curdata.id]).teamPos1 , 0, 10, 4, 1);
	}

	//设置每个石板的特效
	private void SetStartParticle()
	{
		// Looks each slab up through sbXuHao, so it follows the current layout. Solved slabs show
		// only the light pillar, unsolved ones only the repeat light, and the colour wave is
		// always off.
		foreach(LuoYingZhenOneData data in dataLst)
		{
			string jgname = ShiBanName[data.sbXuHao];
			OneShiBanObj shiBanObj = (OneShiBanObj)JiGuanObjectHs[jgname];

			//如果是完成状态 显示光柱
			if(data.states == 1)
			{
				shiBanObj.guangZi.SetActive(true);
				
				shiBanObj.chongFuGuang.SetActive(false);
				
				shiBanObj.caiBo.SetActive(false);
			}
			else
			{
				shiBanObj.guangZi.SetActive(false);
				
				shiBanObj.chongFuGuang.SetActive(true);
				
				shiBanObj.caiBo.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Changes the position. 改变位置 保存当前的dataList.ID-dataList.sbXuHao 用ID 存着位置和id
	/// </summary>
	public void ChangePos(List<LuoYingZhenOneData> ldata)
	{	
		// Candidates are slab numbers curSBNum to 7. Each correct press sets one states to 1 and
		// raises curSBNum together, so unsolved slots and candidates match one for one. Example:
		// curSBNum 3 gives {3,4,5,6,7} for five unsolved slots.
		List<int> Lst = new List<int>();
		//记录剩下没有闯关的石板序号 随机分配且不重复
		for(int i = curSBNum ;i<8;i++)
		{
			Lst.Add(i);
		}

		for(int i = 0; i<8;i++)
		{
			// Solved slots keep their slab and pose.
			if(ldata[i].states == 0)
			{
				ldata[i].PosStates = 0;
				
				// Random.value can return 1.0, which would give index == Lst.Count; it takes the last.
				int index = Math.Min((int)(UnityEngine.Random.value * Lst.Count), Lst.Count - 1);
				
				int value = Lst[index];
				
				string name = ShiBanName[value];
				
				UnityEngine.GameObject shiBan = ((OneShiBanObj)JiGuanObjectHs[name]).ShiBan;
				//把坐标设置进去 序号是和ID一一对应的
				shiBan.transform.position = ((YuanShiPos)weiZhiPosHs[i]).pos;

				shiBan.transform.eulerAngles = ((YuanShiPos)weiZhiPosHs[i]).ang;
				
				// Removing the chosen number stops two slots from getting the same slab.
				Lst.Remove(value);
				
				ldata[i].sbXuHao = value;
				
			}
		}


		SetStartParticle();
	}
	
	/// <summary>
	/// Finds the data. 通过石板的名字找到数据
	/// </summary>
	/// <returns>
	/// 
	/// </returns>
	/// <param name='name'>
	/// Name.
	/// </param>
	private LuoYingZhenOneData FindData(string name)
	{
		// Slab names are 14 characters, and the text from index 12 is the two-digit number:
		// "LYZ_jiguanzi05" gives "05", then 5. The method matches on sbXuHao, meaning which slab
		// was pressed, and returns null if no record holds that number.
		int num = int.Parse(name.Substring(12));
		
		foreach(LuoYingZhenOneData toData in dataLst)
		{
			if(toData.sbXuHao == num)
			{
				return toData;
			}
		}
		return null;
	}

	/// <summary>
	/// Opens the door.
	/// </summary>
	/// 报错时ID
	public void OpenStoneDoor(string id)
	{
		// Only sets flags. Update runs the bagua phase and then the door phase, but only while no
		// slab is sinking and no fight is running.
		taskid = id;
		opendooring = true;
		
		baguamove = true;
	}



	/// <summary>
	/// 石板移动时的音效 开启或停止
	/// </summary>
	/// <param name='soundTr'>
	/// Sound tr.
	/// </param>
	/// <param name='open'>
	/// If set to <c>true</c> open.
	/// </param>
	private void PlaySound(UnityEngine.GameObject soundTr, bool open)
	{
		// Slabs without an AudioSource are skipped silently.
		UnityEngine.AudioSource sound  = soundTr.GetComponent<UnityEngine.AudioSource>();
		if(sound == null)
		{
			return ;
		}

		if(open)
		{
			sound.Play();
		}
		else
		{
			sound.Stop();
		}
	}

	/// <summary>
	/// 骆英阵自身传过来数据给 管理类
	/// </summary>
	/// <param name='jgdata'>
	/// Jgdata.
	/// </param>
	public  void SetSaveData(LuoYingZhenData jgdata)
	{
		// A null argument resets progress so the next Init builds fresh data.
		if(jgdata == null)
		{
			dataLst =  null;
			
			curSBNum = 0;
			
			levelState = LevelState.undone;

			return ;
		}

		// The list is taken by reference, so later progress changes it in place.
		dataLst = jgdata.dataLst;

		curSBNum = jgdata.curSBXuHao;
		
		levelState = jgdata.state;
	}



	/// <summary>
	/// Returns null while dataLst is null; otherwise the returned object shares the live list
	/// rather than a copy.
	/// </summary>
	public LuoYingZhenData  GetSaveData()
	{
		if(dataLst == null)
		{
			return null;
		}
		
		return new LuoYingZhenData{dataLst = dataLst ,
			state = levelState ,
			curSBXuHao = curSBNum};
	}

	public void Clear()
	{
		// Resets scene lookups and animation state but not dataLst, curSBNum or levelState, so
		// progress survives a new Init.
		JiGuanObjectHs.Clear();
		weiZhiPosHs.Clear();

		isMoving = false;
		isfighting = false;
		opendooring = false;
		baguamove = false;
		shimenmove = false;
		
		curTroopId = -1;
		
		baguaxuanzhuanAng = 180;
		
		menyidongDistance = 3.55f;
		//门移动的速度
		menSpeed = 0.3f;
		//八卦的转动速度
		baguaAngSpeed = 60;
		  tapTime = 0.5f;
		taskid = string.Empty;
	}

}



/// <summary>
/// A slab plus its three effect children, filled in by child name in Init; SetParticle switches the
/// children by number.
/// </summary>
public class OneShiBanObj
{
	public UnityEngine.GameObject ShiBan;
	public UnityEngine.GameObject caiBo;
	public UnityEngine.GameObject chongFuGuang;
	public UnityEngine.GameObject guangZi;
}
