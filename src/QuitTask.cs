/*
 * Ends the node by passing "-1" as the next node id to Finish.
 */
using UnityEngine;

/// <summary>
/// 终止任务
/// </summary>
public class QuitTask : Task {
	
	
	public QuitTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		Finish(taskNode.id, "-1");
	}
}
