/*
 * Spawns team allNodeint around npcendpos within radius and finishes without waiting.
 */
using UnityEngine;

public class InitTeamTask : Task {
	public InitTeamTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{		
		EnemyTeamBorth.GetInstance().BorthTeam(
			taskNode.allNodeint, taskNode.npcendpos, 0, taskNode.radius, 2.0f, 1.0f);	
		Finish(taskNode.id, string.Empty);
	}
}
