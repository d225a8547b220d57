/*
 * Shows a two-choice input window and waits for the UI's TiShi event; the chosen side picks the
 * next node, firstid for true and secondid for false.
 */
using UnityEngine;

/// <summary>
/// 答题任务
/// </summary>
public class AnswerTask : Task {
	
	private MainTaskNode curNode;
	
	public AnswerTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		curNode = taskNode;
		Main.uiMgr.TiShi += FinishAnswer; //TiShi为选择结果产生的事件(GameUIManager类)
		FightUIInterface.OpenShiCiInputWindow(Main.languageMgr.GetText(taskNode.allNodeStr) , Main.languageMgr.GetText(taskNode.allNodeStr2) , true ); 
	}
	
	/// <summary>
	/// 玩家做出选择后结束任务
	/// </summary>
	/// <param name="result">true左侧结果，false右侧结果(UITwoBtn)</param>
	public void FinishAnswer(bool result)
	{
		// Unsubscribing first means each Exec handles exactly one answer.
		Main.uiMgr.TiShi -= FinishAnswer;
		string nextnode = string.Empty;
		if(result) 
		{
			nextnode = curNode.firstid;	
		}else
		{
			nextnode = curNode.secondid;
		}
		Finish(curNode.id,nextnode);
	}
	
}
