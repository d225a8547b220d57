/*
 * Plays the node's animation on every actor with the node's NPC id and finishes at once; during a
 * skip it finishes without playing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// NPC动作执行任务
/// </summary>
public class AnimationTask : Task {
	public AnimationTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		if(Main.taskMgr.breakTaskCs.getBreakType() != BreakTaskType.None)
		{
			Finish(taskNode.id, string.Empty);
			return;
		}
		
		int iD = GameData.ReadInt(taskNode.npcid);
		// An id read as 0 only logs an error; the node still finishes.
		if(iD == 0)
		{
			Debug.LogError("not have this npc ID: "+taskNode.npcid);
		}else
		{
			ArrayList actlist = Main.actorMgr.GetTaskActorsFromID(iD);
			
			foreach (Actor item in actlist)
			{
				item.aniCtrl.Play(taskNode.ani);
			}
		}
		
		Finish(taskNode.id, string.Empty);
	}
}
