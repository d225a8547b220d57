/*
 * Runs scripted NPC walks and turns for move nodes. Exec starts a walk or turn for each listed NPC
 * and records it in curMoveList. Update polls those entries each frame and retires finished ones,
 * and a node finishes once none of its entries remain. During a skip, poses are set instantly
 * instead. Entries from several nodes may share the list, told apart by nodeid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// NPC执行移动的任务
/// </summary>
public class ActorMoveTask : Task {
	/// <summary>
	/// Node id of the latest Exec call; each MoveActor keeps its own copy in nodeid.
	/// </summary>
	private string id;
	private List<MoveActor> curMoveList = new List<MoveActor>();
	
	public ActorMoveTask()
	{
	}
	
	public override void  Exec( MainTaskNode i_taskNode )
	{
		this.id = i_taskNode.id;
		foreach(NpcMove item in i_taskNode.NpcMoveList)
		{
			int iD = System.Convert.ToInt32(item.Npcid);
			
			ArrayList actlist = Main.actorMgr.GetTaskActorsFromID(iD);
			if(actlist.Count == 0)
			{
				UnityEngine.Debug.LogError("Not Have Npc Id:"+iD);
				continue;
			}
			
			// Only the first actor found for the id is moved.
			Actor act = (Actor)actlist[0];
			if(Main.taskMgr.breakTaskCs.getBreakType() != BreakTaskType.None)
			{
				if(item.Pos != Vector3.zero)
					act.moveCtrl.SetPosition(item.Pos);
				if(item.Angle != Vector3.zero)
					act.moveCtrl.SetAngle(item.Angle);
			}
			else
			{		
				MoveActor ma = new MoveActor();
				ma.nodeid = id;
				ma.mudiPos = item.Pos;
				ma.mudiAngle = item.Angle;
				ma.actor = act;
				ma.moveani = i_taskNode.moveAni;
				
				// A zero position means no walk, so the entry only turns; for example, Pos (0,0,0)
				// with Angle (0,90,0) becomes OnlyAngle.
				if(item.Pos !=Vector3.zero)
					ma.mvtype = MoveType.Walk;
				else 
					ma.mvtype = MoveType.OnlyAngle;
				curMoveList.Add(ma);
				
				if(ma.mvtype == MoveType.OnlyAngle)
					act.moveCtrl.Rotate(ma.mudiAngle);
				else
					act.moveCtrl.MoveTo(ma.mudiPos,ma.moveani);
			}
		}	
		// During a skip, or with no NPC walking, the node finishes now; else when its last move ends.
		if(Main.taskMgr.breakTaskCs.getBreakType() != BreakTaskType.None || CheckHaveMove(this.id))
			FinishMove(this.id);
	}
	
	/// <summary>
	/// 帧刷新.移动完成后job Finish任务
	/// </summary>
	public override void  Update()
	{
		string nodeid = string.Empty; //记录本Job的节点ID
		// At most one entry is retired or changed per frame: each branch that edits curMoveList
		// breaks right away, because the foreach enumerator cannot continue after the list
		// changes.
		foreach (MoveActor item in curMoveList)
		{
			Actor act = item.actor;
			// A null actor ends the whole pass for this frame, not just this entry.
			if(act == null)
				return;   //当前的NPC可能隐藏掉了！
			
			if(Main.taskMgr.breakTaskCs.getBreakType() != BreakTaskType.None)
			{
				if(item.mudiPos != Vector3.zero)
			     	act.moveCtrl.SetPosition(item.mudiPos);
				if(item.mudiAngle != Vector3.zero)
					act.moveCtrl.SetAngle(item.mudiAngle);
				curMoveList.Remove(item); //从移动列表中删除
				// The node finishes only when this was its last entry in the list.
				if(CheckHaveMove(item.nodeid))
				{
					nodeid = item.nodeid;
					FinishMove(nodeid);
					
				}
				break;
			}
			
			if(item.mvtype == MoveType.OnlyAngle)
			{
				if(!act.moveCtrl.IsRotating())  //转向已完成
				{
					curMoveList.Remove(item); //从移动列表中删除
					if(CheckHaveMove(item.nodeid))
					{
						nodeid = item.nodeid;
						FinishMove(nodeid);
						
					}
					break;
				}
			}else
			{				
				if(act.moveCtrl.IsOnTarget()) //目标地点移动完成
				{
					// On arrival, a walk with a nonzero target angle becomes an OnlyAngle entry
					// and is retired later, once the turn ends.
					if(item.mudiAngle == Vector3.zero)
					{
						curMoveList.Remove(item); //从移动列表中删除
						if(CheckHaveMove(item.nodeid))
						{
							nodeid = item.nodeid;
							FinishMove(nodeid);
							
						}
					}else
					{
						item.mvtype = MoveType.OnlyAngle;
						item.actor.moveCtrl.Rotate(item.mudiAngle);
					}
					break;
				}
				
			}
		}
	}
	
	/// <summary>
	/// 确认NPC的移动是否是当前的Node在做行走
	/// </summary>
	/// <param name="id">NPC移动Node的id</param>
	/// <returns>true不是  false是</returns>
	private bool CheckHaveMove( string id)
	{
		 // Returns true when no entry with this node id is left, meaning the node has nothing
		 // still moving.
		 foreach (MoveActor item in curMoveList)
		{
			if(item.nodeid == id)
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// 完成Move (也有可能是中断任务完成) 
	/// </summary>
	/// <param name="id">node节点ID</param>
	private void FinishMove(string id)
	{
		// Runs after the entry was removed, so a count of zero means every node's moves are done.
		if(curMoveList.Count <= 0)
		{
			Main.taskMgr.DelTaskList(TaskNodeType.Move); //最后一个移动选项执行完成后才将任务放入删除任务队列
		}
		Finish(id,string.Empty);
	}
}

/// <summary>
/// One pending move: a zero mudiPos means turn only, and a zero mudiAngle means no turn after
/// walking.
/// </summary>
public class MoveActor
{
	public string nodeid; //任务节点的ID
	public Actor actor;
	public MoveType mvtype;
	public Vector3 mudiPos;
	public Vector3 mudiAngle;
	public ActorMoveType moveani; //npc移动方式
	
	public MoveActor()
	{
	}
}
