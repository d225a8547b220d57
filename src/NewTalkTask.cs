/*
 * Starts a black-screen talk for the node, telling it whether a follow-on talk exists when nextid
 * is set. During a skip it finishes at once; otherwise Exec does not call Finish.
 */
using UnityEngine;

/// <summary>
/// 黑屏对话任务,背景保留,对话类型武缘类
/// </summary>
public class NewTalkTask : Task {
	
	public NewTalkTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		if(Main.taskMgr.breakTaskCs.getBreakType() != BreakTaskType.None)
		{
			Finish(taskNode.id, string.Empty);
			return;
		}
		
		bool NextTalk= false;

		if(taskNode.nextid != string.Empty)
		{
			NextTalk = Main.taskMgr.CheckNextTalk2(taskNode.nextid);
		}
		
		FightUIInterface.CreateScreenBlackTween( taskNode , 3.0f , NextTalk);
	}

}
