/*
 * Fight team table asset; Init builds the id lookup that GetTeamInfo reads and must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//战斗队伍表
[System.Serializable]
public class FightTeamData : ScriptableObject
{
	[SerializeField]
	public List<FightTeamInfo> allTeamInfo = new List<FightTeamInfo>();
	Hashtable htTeam = new Hashtable();

	public void Init()
	{
		htTeam.Clear();
		foreach (FightTeamInfo info in allTeamInfo)
		{
			// Hashtable.Add throws on a repeated nID.
			htTeam.Add(info.nID, info);
		}
	}

	// null for an unknown id
	public FightTeamInfo GetTeamInfo(int id)
	{
		return (FightTeamInfo)htTeam[id];
	}
}
