using UnityEngine;
using System.Collections.Generic;

//领悟表 (loaded without Init, so looked up by a search)
[System.Serializable]
public class RealizationData : ScriptableObject
{
	[SerializeField]
	public List<RealizationInfo> allRealizationInfo = new List<RealizationInfo>();

	// null for an unknown id
	public RealizationInfo GetRealizationInfo(int id)
	{
		foreach (RealizationInfo info in allRealizationInfo)
		{
			if (info.nID == id)
			{
				return info;
			}
		}
		return null;
	}
}
