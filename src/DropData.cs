/*
 * Drop table asset; Init fills the id lookup that GetDropInfo reads, so it must run before any
 * lookup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//掉落表
[System.Serializable]
public class DropData : ScriptableObject
{
	[SerializeField]
	public List<DropInfo> allDropInfo = new List<DropInfo>();
	Hashtable htDrop = new Hashtable();

	public void Init()
	{
		htDrop.Clear();
		foreach (DropInfo info in allDropInfo)
		{
			// Hashtable.Add throws on a repeated nID.
			htDrop.Add(info.nID, info);
		}
	}

	// null when the NPC drops nothing
	public DropInfo GetDropInfo(int npcID)
	{
		return (DropInfo)htDrop[npcID];
	}
}
