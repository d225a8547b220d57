/*
 * Picks the first favorability entry whose requirements all hold and jumps to its next node; if
 * none holds, the node finishes with no branch.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendlyCompareTask : Task {
	
	public FriendlyCompareTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		List<FriendsValue> fvlist = taskNode.Favorability;
		//把玩家的好感值做比较,判断触发哪个节点
		foreach (FriendsValue fri in fvlist)
		{
			bool isCanExcTask =  true;
			foreach (Requirement req in fri.requirement)
			{
				int friConditionValue = Main.actorMgr.GetFavorability(TaskConfigure.GetFavorabilityType(req.firistid));
				// Type "0" needs at least the fixed value, so 40 against "50" fails; type "1"
				// needs at least the other person's value; any other type passes.
				if(req.type == "0") //填写固定数值
				{
					if(friConditionValue < int.Parse(req.haogan)){
						isCanExcTask = false;
						break;
					}
				}else if( req.type == "1") //填写另一个人的数值
				{
					int toFriConditionValue =  Main.actorMgr.GetFavorability(TaskConfigure.GetFavorabilityType(req.secondid));
					if(friConditionValue < toFriConditionValue)
					{
						isCanExcTask = false;
						break;
					}
				}
			}
			
			if(isCanExcTask)
			{
				Main.taskMgr.GoNext(taskNode.id,fri.nxtnodeid);
				return;
			}
		}
		Finish(taskNode.id, string.Empty);
	}
}
