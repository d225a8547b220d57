/*
 * Moves actors to the node's zdgroup camp: a whole configured team (boss plus members), the NPC
 * ids listed in npcids, or both. The node then finishes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 上层逆向
/// 更改队伍阵营
/// </summary>
public class ChangeTeamTask : Task {
	
	public ChangeTeamTask()
	{
	}
	/// <summary>
	/// 目前的设计是，可以指定队伍的ID，此时针对此ID队伍的所有对象，进行阵营更改
	/// 还可以直接index队伍中的NPC ID，更改任意NPC的阵营。
	/// </summary>
	/// <param name="taskNode"></param>
	public override void Exec(MainTaskNode taskNode)
	{
		if(taskNode.troopid != string.Empty)
		{
			int teamid = GameData.ReadInt(taskNode.troopid);
			FightTeamInfo teaminfo =  Main.dataMgr.teamData.GetTeamInfo(teamid);
			if(teaminfo != null)
			{
					// A boss id of 0 means the team has no boss to change.
					if(teaminfo.nBossID != 0)
					{
						ArrayList actlist = Main.actorMgr.GetTaskActorsFromID(teaminfo.nBossID);
						foreach(Actor act in actlist)
						{
							act.attrCtrl.SetTeam(taskNode.zdgroup);
						}
					}
					foreach (TeamNPC item in teaminfo.allTeamNPCs)
					{
						ArrayList actlist = Main.actorMgr.GetTaskActorsFromID(item.nNPCID);
						foreach(Actor act in actlist)
						{
							act.attrCtrl.SetTeam(taskNode.zdgroup);
						}
					}
			}
		}
		// Applied independently of troopid; for example, troopid "3" with npcids "101-102" changes
		// the team and both NPCs.
		if(taskNode.npcids != string.Empty)
		{
			string[] npcids = taskNode.npcids.Split('-');
			foreach(string item in npcids)
			{
				int iD = System.Convert.ToInt32(item);
				ArrayList actlist2 = Main.actorMgr.GetTaskActorsFromID(iD);
				foreach (Actor act in actlist2)
				{
					act.attrCtrl.SetTeam(taskNode.zdgroup);
				}
			}
		}
		Finish(taskNode.id, string.Empty);
	}
}
