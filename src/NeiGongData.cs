/*
 * Keeps the inner-power rows and indexes them by nID in Init. Init must run before GetNeiGongInfo,
 * and calling it again rebuilds the index; a duplicate id throws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//内功表
[System.Serializable]
public class NeiGongData : ScriptableObject
{
	[SerializeField]
	public List<NeiGongInfo> allNeiGongInfo = new List<NeiGongInfo>();
	Hashtable htNeiGong = new Hashtable();

	public void Init()
	{
		htNeiGong.Clear();
		foreach (NeiGongInfo info in allNeiGongInfo)
		{
			htNeiGong.Add(info.nID, info);
		}
	}

	// null for an unknown id
	public NeiGongInfo GetNeiGongInfo(int id)
	{
		return (NeiGongInfo)htNeiGong[id];
	}
}
