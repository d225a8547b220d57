/*
 * Lets an NPC start its tasks or bubble chat when the major character is close. TriggerTask runs
 * the tasks within radius, then the chat when not fighting and no task is running. IsCanJiaoHu
 * answers whether interaction is possible and caches that answer for five seconds. Both gate on
 * CheckPreCondition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 玩家靠近npc自动触发任务。
/// </summary>
[System.Serializable]
public class ActorTriggerTask : MonoBehaviour
{
	public List<string> taskid = new List<string>();     //表示第几个节点穿插前置条件所选取的任务
	public List<int> ChatIdLst = new List<int>();     //表示当前npc的气泡聊天
	
	/// <summary>
	/// Distance in world units from the major character within which TriggerTask starts the tasks.
	/// </summary>
	public float radius = 3; 
	/// <summary>
	/// Zero means no team condition; otherwise the team must be dead.
	/// </summary>
	public int teamID;

	
	/// <summary>
	/// 触发任务
	/// </summary>
	public void TriggerTask()
	{
		if(!CheckPreCondition())
			return;
		
		//靠近npc执行任务
		if(Vector3.Distance(transform.position,Main.actorMgr.GetMajor().moveCtrl.GetTransform().position) <= radius)
		{
			ActorComponent component = transform.GetComponent<ActorComponent>();
			Main.taskMgr.SetQiYuClikNpc(component.ID.ToString());
			Main.taskMgr.StartTask(taskid);
		}
		
		if(Main.stateMgr.getCurrState() == GameStateManager.GameState.Fighting)
			return;
		
		//靠近npc气泡聊天（气泡聊天中有的语句可以主动推送也可以玩家靠近npc被动推送这点在气泡聊天中实现，这里统一靠近推送）
		if(ChatIdLst.Count > 0 && !Main.taskMgr.taskStatus)
		{
			//交互时触发气泡聊天
			Main.chat.StarChat(ChatIdLst);
		}
	}
	
	/// <summary>
	/// UI按键可以判断NPC是否可触发
	/// </summary>
	//存储判断结果，等待结果时防止重复判断
	private bool preResult;
	//存储判断延时
	private float delaytime;
	public bool IsCanJiaoHu()
	{
		if(Main.stateMgr.getCurrState() == GameStateManager.GameState.Fighting)
			return false;
		
		if(!CheckPreCondition())
			return false;
		
		// While the five-second countdown runs, the cached answer is returned; the fighting and
		// precondition checks above still run on each call.
		if(delaytime > 0)
			return preResult;
		
		//可能只有任务，或者只有气泡，或者两项都有，也可能两项都无
		//任务优先级高于气泡
		//可拾取状态
		if(Main.taskMgr.CheckWhetherTask(taskid))
		{
			preResult = true;
			StartCoroutine(TimeDelay());
			return true;
		}
		
		//气泡聊天状态
		if(Main.chat.CheckChat(ChatIdLst))
		{
			preResult = true;
			StartCoroutine(TimeDelay());
			return true;
		}
		
		preResult= false;
		StartCoroutine(TimeDelay());
		return false;
	}
	//判断是否有前置条件
	private bool CheckPreCondition()
	{
		//如果正在处理任务，本任务无法触发
		if(Main.taskMgr.taskStatus)
			return false;
		
		//检测队伍是否已死，死亡triggrtask才会生效
		if(teamID != 0)
		{
			if(!Main.actorMgr.IsTeamDead(teamID)) 
				return false;
		}
		return true;
	}
	//计时器
	private IEnumerator TimeDelay()
	{
		// Each call resets the countdown, then subtracts frame time until it reaches zero.
		delaytime =5.0f;
		while(true)
		{
			delaytime -= Time.deltaTime;
			if(delaytime <= 0)
				break;
			yield return 0;
		}
	}
}
