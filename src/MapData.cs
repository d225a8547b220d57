/*
 * Indexes the area map table by scene name; call Init before GetMapInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//区域地图表
[System.Serializable]
public class MapData : ScriptableObject
{
	[SerializeField]
	public List<MapInfo> allMapInfo = new List<MapInfo>();
	Hashtable htMap = new Hashtable();

	public void Init()
	{
		htMap.Clear();
		foreach (MapInfo info in allMapInfo)
		{
			// A duplicate or null scene name makes Add throw.
			htMap.Add(info.szSceneName, info);
		}
	}

	// null for a scene without an area map
	public MapInfo GetMapInfo(string sceneName)
	{
		// The Hashtable indexer throws on a null key.
		if (sceneName == null)
		{
			return null;
		}
		return (MapInfo)htMap[sceneName];
	}
}
