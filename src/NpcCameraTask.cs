/*
 * Points the main camera at the first actor with the node's NPC id, passing allNodeint along, and
 * finishes even when no actor is found.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 敌人死亡后的出场过场
/// </summary>
public class NpcCameraTask : Task {
	public NpcCameraTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		//根据队长ID，查找到摄像机和队长怪的跟随关系
		ArrayList actlist = Main.actorMgr.GetTaskActorsFromID(int.Parse(taskNode.npcid));
		if(actlist.Count>0){
			Actor act= (Actor)actlist[0];
			Transform trans = act.moveCtrl.GetTransform();
			Main.cameraMgr.mainCameraCS.SetNpcCamera(trans, taskNode.allNodeint);
		}else{
		  Debug.LogError(Main.languageMgr.GetText("noNpc") +taskNode.npcid);
		}
		Finish(taskNode.id, string.Empty);
	}
}
