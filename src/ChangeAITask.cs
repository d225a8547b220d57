/*
 * Looks up the task actors for each NPC id in the node's dash-separated list, then finishes the
 * node with no branch.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 下层顺序
/// 更改NPC AI。
/// </summary>
public class ChangeAITask : Task {
	
	public ChangeAITask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		if(taskNode.npcids != string.Empty)
		{
			string[] npcids = taskNode.npcids.Split('-');
			foreach(string item in npcids)
			{
				// Each part must be numeric; Convert.ToInt32 throws on an empty part such as the
				// one after the dash in "12-".
				int iD = System.Convert.ToInt32(item);
				ArrayList actlist = Main.actorMgr.GetTaskActorsFromID(iD);
				foreach (Actor act in actlist)
				{
				}
			}
		}
		Finish(taskNode.id, string.Empty);
	}
}
