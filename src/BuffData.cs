using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//Buff表
[System.Serializable]
public class BuffData : ScriptableObject
{
	[SerializeField]
	public List<BuffInfo> allBuffInfo = new List<BuffInfo>();
	Hashtable htBuff = new Hashtable();

	public void Init()
	{
		htBuff.Clear();
		foreach (BuffInfo info in allBuffInfo)
		{
			htBuff.Add(info.nID, info);
		}
	}

	// null for an unknown id (callers expect every buff in use to exist)
	public BuffInfo GetBuffInfo(int id)
	{
		return (BuffInfo)htBuff[id];
	}
}
