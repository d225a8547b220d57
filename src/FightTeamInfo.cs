using System.Collections.Generic;

// 战斗队伍表的一行; nBossID 0 = no boss
[System.Serializable]
public class FightTeamInfo
{
	public int nID;
	public int nBossID;
	public List<TeamNPC> allTeamNPCs = new List<TeamNPC>();
}
