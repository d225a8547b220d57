/*
 * Starts a dialogue choice for the node. A joinTeam node runs an options talk from npcFdValues,
 * and any other node sets the options with its nextid. It never calls Finish itself.
 */
using UnityEngine;

public class TalkOptionTask : Task {

	public override void Exec(MainTaskNode taskNode)
	{
		Main.talkMgr.curID = taskNode.id;

        if (taskNode.addFdtype == TalkOptionAddType.joinTeam)
        {
            Main.talkMgr.StarOptionsTalk(taskNode.npcFdValues);
        }
        else
        {
            Main.talkMgr.SetOptions(taskNode.optionsList, taskNode.nextid);
        }
	}
}
