/*
 * NPC table asset; Init indexes its rows by id for GetNPCInfo, so call it first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//NPC表
[System.Serializable]
public class GameNPCData : ScriptableObject
{
	[SerializeField]
	public List<NPCInfo> allNPCInfo = new List<NPCInfo>();
	Hashtable htNPC = new Hashtable();

	public void Init()
	{
		htNPC.Clear();
		foreach (NPCInfo info in allNPCInfo)
		{
			// Add throws on a repeated nID, so ids must be unique.
			htNPC.Add(info.nID, info);
		}
	}

	// null for an unknown id
	public NPCInfo GetNPCInfo(int id)
	{
		return (NPCInfo)htNPC[id];
	}
}
