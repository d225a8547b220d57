/*
 * Stores the martial-arts table as a Unity asset; Init indexes its rows by nID so GetWuGongInfo
 * can look them up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//武功表
[System.Serializable]
public class WuGongData : ScriptableObject
{
	[SerializeField]
	public List<WuGongInfo> allWuGongInfo = new List<WuGongInfo>();
	Hashtable htWuGong = new Hashtable();

	public void Init()
	{
		htWuGong.Clear();
		foreach (WuGongInfo info in allWuGongInfo)
		{
			// A duplicate nID throws here; the Clear above lets Init run again.
			htWuGong.Add(info.nID, info);
		}
	}

	// null for an unknown id
	public WuGongInfo GetWuGongInfo(int id)
	{
		return (WuGongInfo)htWuGong[id];
	}
}
