/*
 * Runs a puzzle of five rotating turntables and a stone bridge of piers. Init gathers the piers,
 * splash particles, turntables, their sounds and enemy spawn points, then either records the
 * turntables' starting poses or reapplies saved ones. DiaoXiangMove starts a turntable turning.
 * Update turns it, spawns two enemy waves in turn, and marks it done when the second wave dies;
 * the level finishes once all five are done. SetShiQiaoSwich then raises the piers one after
 * another in Update. Progress sits in diaoXiangDataLst and levelstate, filled by InitSaveData
 * before Init and returned by GetSaveData.
 */
using System.Collections;
using System.Collections.Generic;

public class WuXianChi  {

	/// <summary>
	/// 五弦池的场景状态 未触发或者已完成
	/// </summary>
	private LevelState levelstate ;
	
	//屏幕上出现的五个调簧位置对象与数据 的键值对
	private Hashtable weiZhiObjHs = new Hashtable();

	private Hashtable nameObjHs = new Hashtable();
	
	private Hashtable nameDataHs = new Hashtable();
	
	//(编辑器上编号的对象，xml中存储的 - 调簧的数据键值对)
	private List<OneDiaoXiangData> diaoXiangDataLst;

	//当前控制调簧 去看的数据
	private OneDiaoXiangData curdata;
	
	//当前控制的的对象
	private UnityEngine.Transform curContrlDiaoxiang;

	//每个调簧需要旋转的角度
	private float[] desAngle = new float[]{180,217,167,202,220};

	/// <summary>
	/// Degrees still to turn for the current turntable, loaded from desAngle by its id.
	/// </summary>
	private float RoAngle = 0;


	
	//当正在运动的时候这个变量应该是true 
	private bool moving  = false;

	/// <summary>
	/// Turn speed in degrees per second.
	/// </summary>
	private float speed = 45.0f;

	//跳板移动的速度 
	private float sqSpeed = 0;

	/// <summary>
	/// Added to sqSpeed once per frame, not scaled by time.
	/// </summary>
	private float sqAccelerated = 0.003f;
	
	//跳板是否在运动
	private bool shiqiaoing = false;
	private bool fighting = false;
	//当前运动的跳板
	private UnityEngine.Transform curQiaoDun;

	/// <summary>
	/// Key in qiaodunHs of the pier now rising; 4 is the last one.
	/// </summary>
	private int qiaoDunNum = 0;
	
	//跳板对象 按编号存储
	private Hashtable qiaodunHs = new Hashtable();

	//一个跳板要移动的距离
	private float yidongDistance = 3.03f;

	//每执行下一个跳板移动之前要移动的距离
	private float curYiDongDis = 0;

	private string taskid = string.Empty;

	/// <summary>
	/// 该区域被多少个障碍物挡住了 与敌兵出生点一一对应
	/// </summary>
	private string[] fightBlockID = new string[]{"1","2","3","4","5"};

	/// <summary>
	/// 调簧上移后 水花的特效
	/// </summary>
	private string[] TeXiao_ShuiHua = new string[]{"E_tianzhuxiang","E_shengxiexiang","E_yuchanxiang","E_fengwuxiang","E_lingshe"};
	
	/// <summary>
	/// Spawn position per turntable number, taken from BirthPos0 plus that number.
	/// </summary>
	private Hashtable EmemyPosHs = new Hashtable();
	
	/// <summary>
	/// Splash particle per turntable number; a number whose child is missing gets no entry.
	/// </summary>
	private Hashtable ShuiHuaCsHs = new Hashtable();
	
	/// <summary>
	/// First-wave team per turntable id; TeamIDAll2 holds the second wave at the same index, so
	/// turntable 2 spawns 109 and then 110.
	/// </summary>
	private int[] TeamIDAll = new int[]{107,105,109,103,101};
	
	private int[] TeamIDAll2 = new int[]{108,106,110,104,102};
	
	private int curTeamId = 0;

	private Actor zhujiao;

	/// <summary>
	/// Tells Update whether the wave that just died was the second one.
	/// </summary>
	private bool isSecondTeam = false;

	//水花上升时候发出的声音 按调簧编号存储
	private Hashtable penShuiSoundHS = new Hashtable();
	
	//调簧旋转的音效
	private Hashtable zhuanDongSoundHs = new Hashtable();
	

	public WuXianChi ()
	{
	}


	/// <summary>
	/// 这个地下有5个调簧对象
	/// 如果为空，就将位置设置，并且存在这个list中
	/// 如果不为空，就将这个list中的数据每个为1的，拿过来不复制对象，设置水花特效。
	/// 0：01_Private 1:Path  2:ShiQiao
	/// 
	/// </summary>
	public void Init()
	{
		// Clear empties the hashtables first, because Hashtable.Add throws on a duplicate key.
		Clear();

		zhujiao = Main.actorMgr.GetMajor();

		//得到场景中的桥墩对象
		UnityEngine.Transform[] qiaodunTrs = UnityEngine.GameObject.Find ("01_Private/Path/ShiQiao").GetComponentsInChildren<UnityEngine.Transform>();

		int qiaodunLen = qiaodunTrs.Length;
		for(int i = 0; i < qiaodunLen; i++)
		{
			if(qiaodunTrs[i].name != "ShiQiao"  )
			{
				// GetComponentsInChildren lists the ShiQiao root first, so skipping it and using i
				// - 1 gives the first child key 0.
				qiaodunHs.Add(i - 1, qiaodunTrs[i]);		
			}
		}

		//得到水花特效
		if(ShuiHuaCsHs.Count == 0)
		{
			for(int i=0;i<5;i++)
			{
				UnityEngine.GameObject shuihuaObj = UnityEngine.GameObject.Find("03_Particle");
				if(shuihuaObj != null)
				{
					UnityEngine.Transform trs = shuihuaObj.transform.Find("E_WuXianChi/"+TeXiao_ShuiHua[i]+"/shuihua");
					if(trs == null)
					{
						continue;
					}
					UnityEngine.ParticleSystem cs = trs.GetComponent<UnityEngine.ParticleSystem>();
					cs.Stop();
					ShuiHuaCsHs.Add(i, cs);
				}
			}
		}
	
		//得到5个调簧对象
		UnityEngine.GameObject diaoXiangObj = UnityEngine.GameObject.Find ("01_Private/Other/DiaoXiang");		
		UnityEngine.Transform[] DiaoxiangTrs = diaoXiangObj.GetComponentsInChildren<UnityEngine.Transform>();
		int len = DiaoxiangTrs.Length;
		int DiaoxiangNum = 0; 
		for(int i = 0 ;i < len;i++)
		{
			string name = DiaoxiangTrs[i].name;
			// Only names longer than the 18-character prefix WDJ_diaoxiangdizuo count. Matches are
			// numbered from 0 in hierarchy order, and that number links the transform to its
			// sounds, spawn point, data id and desAngle entry.
			if(name.Length>18)
			{
				name = name.Substring(0,18);
				if(name == "WDJ_diaoxiangdizuo")
				{
					UnityEngine.Transform trs = DiaoxiangTrs[i];
					weiZhiObjHs.Add(DiaoxiangNum,DiaoxiangTrs[i]);
					UnityEngine.Transform penshuiSound = trs.FindChild("penshuiSound");
					if(penshuiSound != null)
					{
						penShuiSoundHS.Add(DiaoxiangNum,penshuiSound);
					}
					UnityEngine.Transform zhuandongSound = trs.FindChild("zhuandongSound");
					if(zhuandongSound != null)
					{
						zhuanDongSoundHs.Add(DiaoxiangNum,zhuandongSound);
					}

					UnityEngine.GameObject birthpos = UnityEngine.GameObject.Find("10_DesignLevel/LevelFunc/TeamBirthPos/BirthPos0"+DiaoxiangNum);
					EmemyPosHs.Add(DiaoxiangNum,birthpos.transform.position);
					DiaoxiangNum++;
				}
			}
		}

		//第一次 从无到有
		if(diaoXiangDataLst == null)
		{
			// Fresh start: records each turntable's current pose so it can be reapplied after a
			// reload.
			levelstate = LevelState.undone;

			diaoXiangDataLst = new List<OneDiaoXiangData>();
			for(int i = 0;i<5;i++)
			{
				OneDiaoXiangData diaoxiangdata = new OneDiaoXiangData();
				diaoxiangdata.id = i;
				diaoxiangdata.states = 0;
				
				UnityEngine.Transform trs = (UnityEngine.Transform)weiZhiObjHs[i];
				
				diaoxiangdata.Xpos = trs.position.x;
				diaoxiangdata.Ypos = trs.position.y;
				diaoxiangdata.Zpos = trs.position.z;
				
				diaoxiangdata.Xang = trs.eulerAngles.x;
				diaoxiangdata.Yang = trs.eulerAngles.y;
				diaoxiangdata.Zang = trs.eulerAngles.z;

				diaoXiangDataLst.Add(diaoxiangdata);

				nameObjHs.Add(trs.name,trs);
				nameDataHs.Add(trs.name,diaoxiangdata);
			}
		}
		else
		{
			for(int i=0;i<5;i++)
			{
				OneDiaoXiangData diaoxiangdata = diaoXiangDataLst [i];
				
				UnityEngine.Transform trs = (UnityEngine.Transform)weiZhiObjHs[i];

				// Reapplies the pose saved when the turntable last stopped turning; finished
				// turntables also replay their splash and sound.
				trs.position = new UnityEngine.Vector3 (diaoxiangdata.Xpos,diaoxiangdata.Ypos,diaoxiangdata.Zpos);

				trs.eulerAngles = new UnityEngine.Vector3(diaoxiangdata.Xang,diaoxiangdata.Yang,diaoxiangdata.Zang);

				if(diaoxiangdata.states == 1)
				{
					PlayParticle(i);
				}
				nameObjHs.Add(trs.name,trs);
				nameDataHs.Add(trs.name,diaoxiangdata);
			}

			if (levelstate == LevelState.finish)
			{
				// A finished level skips the pier animation: obstacle 6 is removed and every pier
				// is raised 3.3 at once.
				FightAreaShield.GetInstance().SetObstacles ("6", false);
				foreach(System.Collections.DictionaryEntry item in qiaodunHs)
				{	
					UnityEngine.Transform trsq = (UnityEngine.Transform)item.Value;

					trsq.position += new UnityEngine.Vector3(0,3.3f,0);
				}
			}
		}
	}


	/// <summary>
	/// Dias the xiang move.
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	public void DiaoXiangMove(string name)
	{
		//队伍已经出现了 不能再转动
		if(moving || fighting)
		{
			// Input is ignored while a turntable turns or its waves are alive.
			return;
		}
		curdata =  (OneDiaoXiangData)nameDataHs [name];
		if(curdata.states == 1)
		{
			// A turntable already done (states 1) cannot be turned again.
			return ;
		}
		
		moving = true;
		
		curContrlDiaoxiang =  (UnityEngine.Transform)nameObjHs [name];
		
		RoAngle = desAngle[curdata.id];
		// The Talking state and StopMoving keep the player still during the turn.
		Main.stateMgr.setCurrState( GameStateManager.GameState.Talking );
		zhujiao.moveCtrl.StopMoving();
		
		SwitchZhuandongSound(curdata.id,true);
	}


	public void Update()
	{
		//如果正在移动的话 把所有的编辑都停止
		if(moving)
		{
			// At 45 degrees per second, turntable 1 with 217 degrees turns for about 4.8 seconds;
			// the test comes after the rotation, so the last frame can overshoot slightly.
			RoAngle -= speed * UnityEngine.Time.deltaTime;

			curContrlDiaoxiang.RotateAround(curContrlDiaoxiang.position,UnityEngine.Vector3.up,-speed * UnityEngine.Time.deltaTime);
			if(RoAngle <= 0)
			{
				Main.cameraMgr.WXCShakeCamera(0);
				Main.stateMgr.setCurrState( GameStateManager.GameState.Fighting ); 

				moving = false;
				//存储一下当前的数据

				curdata.Xpos = curContrlDiaoxiang.position.x;
				// The pose is stored while states is still 0, so a reload mid-fight keeps the
				// turned pose.
				curdata.Ypos = curContrlDiaoxiang.position.y;
				curdata.Zpos = curContrlDiaoxiang.position.z;
				
				curdata.Xang = curContrlDiaoxiang.eulerAngles.x;
				curdata.Yang = curContrlDiaoxiang.eulerAngles.y;
				curdata.Zang = curContrlDiaoxiang.eulerAngles.z;
					
				SwitchZhuandongSound(curdata.id,false);
				//放个敌兵
				curTeamId = TeamIDAll[curdata.id];			

				EnemyTeamBorth.GetInstance().BorthTeam(curTeamId,(UnityEngine.Vector3)EmemyPosHs[curdata.id], 0, 5, 1.5f, 0.7f);

				FightAreaShield.GetInstance().SetObstacles(fightBlockID[curdata.id],true);

				fighting = true;
				// The allow flag stays false until the second wave of this turntable dies.
				Main.archiveMgr.setAllowFlag(false);
			}
		}
		//如果正在战斗的话 发现敌兵都死了的话，这个调簧就颠倒好了
		else if(fighting)
		{
			if(Main.actorMgr.IsTeamDead(curTeamId ))
			{
				// The first death spawns the second wave at the same spot; only the second death
				// marks the turntable done.
				if(isSecondTeam)
				{
					isSecondTeam = false;
					fighting = false;
					//设置这个颠倒的状态
					curdata.states = 1;
					//播放水花特效
					PlayParticle(curdata.id);
					FightAreaShield.GetInstance().SetObstacles(fightBlockID[curdata.id],false);
					//判断是否调簧都完成了
					if(checkFinish())
					{
						// checkFinish passes only when no record has states 0.
						levelstate = LevelState.finish;
						FightAreaShield.GetInstance().SetObstacles ("6", false);
						Main.taskMgr.FinishLevel();
						UnityEngine.Debug.Log("chuangguoJiGuan");
					}
					
					Main.archiveMgr.setAllowFlag(true);
				}
				else
				{
					isSecondTeam = true;
					curTeamId = TeamIDAll2[curdata.id];
					EnemyTeamBorth.GetInstance().BorthTeam(curTeamId,(UnityEngine.Vector3)EmemyPosHs[curdata.id], 0, 5, 1.5f, 0.7f);
				}

			}

		}
		//如果状态为跳板正在运动的话
		else if(shiqiaoing)
		{
			// Per-frame acceleration capped at 0.18. Example: from 0 a pier rises 0.003, 0.006 and
			// so on; after 45 frames the total is 3.105, past 3.03, so a pier stops before ever
			// reaching the cap.
			sqSpeed += sqAccelerated;
			if(sqSpeed >= 0.18f)
			{
				sqSpeed = 0.18f;
			}

			curYiDongDis = curYiDongDis - sqSpeed;

			curQiaoDun.Translate(UnityEngine.Vector3.up * sqSpeed, UnityEngine.Space.World);
			
			// Overshoot is not trimmed; the next pier starts again from speed 0.
			if(curYiDongDis <= 0)
			{
				Main.cameraMgr.WXCShakeCamera(1);
				// Piers 0 to 4 rise in turn; after pier 4 the task advances if an id was given.
				if(qiaoDunNum == 4)
				{
					shiqiaoing = false;
					if(taskid != string.Empty)
					{
						Main.taskMgr.GoNext(taskid,string.Empty);
					}

					taskid = string.Empty;
				}
				else
				{
					qiaoDunNum++;
					
					curQiaoDun = (UnityEngine.Transform)qiaodunHs[qiaoDunNum];
					
					sqSpeed = 0;
					
					curYiDongDis = yidongDistance;
				}
			}
		}
	}



	/// <summary>
	/// Sets the shi qiao swich.
	/// </summary>
	/// <param name='id'>
	/// 报错时的taskid
	/// </param>
	public void SetShiQiaoSwich(string id)
	{
		// Starts at pier 0; Update reaches this phase only while no turntable is turning or
		// fighting.
		taskid = id;
		
		qiaoDunNum = 0;
		
		curQiaoDun = (UnityEngine.Transform)qiaodunHs[qiaoDunNum];
		
		shiqiaoing = true;
		
		sqSpeed = 0;
		
		curYiDongDis = yidongDistance;
	}


	private bool checkFinish()
	{
		// An empty list returns true.
		foreach(OneDiaoXiangData data in diaoXiangDataLst)
		{
			if(data.states == 0)
			{
				return false;
			}
		}
		return true;
	}

	//恢复数据
	public void InitSaveData(WuXianChiData data)
	{
		//如果传过来的是空 则将数据置空
		if(data == null)
		{
			// Null resets state so the next Init builds fresh records; otherwise the saved list
			// itself is used.
			levelstate = LevelState.undone;

			diaoXiangDataLst = null;

			return ;
		}

		levelstate = data.state;
		
		diaoXiangDataLst = data.dataLst;
		
	}


	/// <summary>
	/// 播放对应的特效 第几个调簧是1  与调簧对应起来的 
	/// </summary>
	/// <param name='num'>
	/// Number.
	/// </param>
	public void PlayParticle(int num)
	{
		// num is the turntable number, used as the key in both tables.
		UnityEngine.ParticleSystem cs = (UnityEngine.ParticleSystem)ShuiHuaCsHs[num];

		cs.Play();

		UnityEngine.Transform sound = (UnityEngine.Transform)penShuiSoundHS[num];

		UnityEngine.AudioSource audio = sound.GetComponent<UnityEngine.AudioSource>();

		audio.Play();
	}

	public void SwitchZhuandongSound(int num, bool open)
	{
		UnityEngine.Transform sound = (UnityEngine.Transform)zhuanDongSoundHs[num];
		
		UnityEngine.AudioSource audio = sound.GetComponent<UnityEngine.AudioSource>();

		if(open)
		{
			audio.Play();
		}
		else
		{
			audio.Stop();
		}
	}

	public WuXianChiData GetSaveData()
	{
		//如果为空 就是0,没人动过五弦池 不应该存储状态到配置文件中
		if(diaoXiangDataLst == null)
		{
			// Otherwise the returned object shares the live list rather than a copy.
			return null;
		}

		return new WuXianChiData
		{
			state = levelstate,
			dataLst = diaoXiangDataLst
		};
	}

	private void Clear()
	{
		// Leaves levelstate and diaoXiangDataLst alone, so progress survives a new Init; zhujiao
		// is set again in Init.
		qiaodunHs.Clear();
		weiZhiObjHs.Clear();
		EmemyPosHs.Clear();
		nameDataHs.Clear();
		nameObjHs.Clear();
		ShuiHuaCsHs.Clear();
		penShuiSoundHS.Clear();
		zhuanDongSoundHs.Clear();


		speed = 45;
		
		sqSpeed = 0;
		
		sqAccelerated = 0.003f;
		
		fighting = false;
		
		moving = false;
		
		shiqiaoing = false;
		
		qiaoDunNum = 0;
		
		yidongDistance = 3.03f;
		
		curYiDongDis = 0;
		
		taskid = string.Empty;
		
		zhujiao = null;
		
		curTeamId = 0;
		
		isSecondTeam = false;

	}
}
