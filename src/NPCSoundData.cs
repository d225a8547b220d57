/*
 * Holds the NPC sound rows and indexes them by nID once Init runs; a repeated nID makes
 * Hashtable.Add throw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//NPC音效表
[System.Serializable]
public class NPCSoundData : ScriptableObject
{
	[SerializeField]
	public List<NPCSoundInfo> allNPCSoundInfo = new List<NPCSoundInfo>();
	Hashtable htSound = new Hashtable();

	public void Init()
	{
		htSound.Clear();
		foreach (NPCSoundInfo info in allNPCSoundInfo)
		{
			htSound.Add(info.nID, info);
		}
	}
}
