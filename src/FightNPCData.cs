/*
 * Fighting NPC table asset; Init must run before GetFightNPCInfo, since it fills the id lookup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//战斗NPC表
[System.Serializable]
public class FightNPCData : ScriptableObject
{
	[SerializeField]
	public List<FightNPCInfo> allFightNPCInfo = new List<FightNPCInfo>();
	Hashtable htFightNPC = new Hashtable();

	public void Init()
	{
		htFightNPC.Clear();
		foreach (FightNPCInfo info in allFightNPCInfo)
		{
			// A repeated nID makes Hashtable.Add throw, leaving Init part done.
			htFightNPC.Add(info.nID, info);
		}
	}

	// null for an NPC that does not fight
	public FightNPCInfo GetFightNPCInfo(int id)
	{
		return (FightNPCInfo)htFightNPC[id];
	}
}
