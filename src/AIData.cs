/*
 * Builds an NPC-id index over the AI table's rows, so Init must run before GetAIInfo finds
 * anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//AI表
[System.Serializable]
public class AIData : ScriptableObject
{
	[SerializeField]
	public List<AIInfo> allAIInfo = new List<AIInfo>();
	Hashtable htAI = new Hashtable();

	public void Init()
	{
		// Clearing first lets Init run again without re-adding earlier rows.
		htAI.Clear();
		foreach (AIInfo info in allAIInfo)
		{
			// Hashtable.Add throws on a repeated nID, so duplicate rows stop Init.
			htAI.Add(info.nID, info);
		}
	}

	// null for an NPC without AI
	public AIInfo GetAIInfo(int npcID)
	{
		return (AIInfo)htAI[npcID];
	}
}
