/*
 * Opens or closes the fight-restricted area named by allNodeStr, with isOpen true only for the
 * "open" switch. It then always sets the archive's allow flag and finishes.
 */
using UnityEngine;

/// <summary>
/// 战斗禁区任务
/// </summary>
public class FightBlokTask : Task {
	
	public FightBlokTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		//开启禁锢区域时，true为开仗，反之禁仗
		bool isOpen = taskNode.switchoc.ToString()=="open";

		//单个禁区
		if(taskNode.allNodeStr != string.Empty)
		{
			FightAreaShield.GetInstance().SetObstacles(taskNode.allNodeStr, isOpen);
		}
		
		//禁区标记任务
		Main.archiveMgr.setAllowFlag(taskNode.allBool);
		
		Finish(taskNode.id, string.Empty);
	}
}
