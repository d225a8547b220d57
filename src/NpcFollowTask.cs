/*
 * Makes every actor with the node's NPC id follow the major character when switchoc is open, or
 * stop following otherwise. The node finishes even when no actor exists.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Npc跟随任务。单个NPC ID可以让NPC跟随主角，取消NPC跟随也可以指定NPC ID
/// </summary>
public class NpcFollowTask : Task {
	public NpcFollowTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		ArrayList list = Main.actorMgr.GetTaskActorsFromID(GameData.ReadInt(taskNode.npcid));
		if(list.Count > 0)
		{
			foreach (Actor act in list)
			{
				//让NPC跟随
				if(taskNode.switchoc == SwitchType.open)
				{
					act.ai.FollowMajor();
					
				}else //取消对主角的跟随
				{
					act.ai.CancelFollowMajor();
				}
			}
		}else
		{
			Debug.LogError("Not Have NPC id:" + taskNode.npcid);
		}
		Finish(taskNode.id, string.Empty);
	}
}
