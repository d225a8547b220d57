using UnityEngine;
using System.Collections.Generic;

//领悟表 (loaded without Init, so looked up by a search)
[System.Serializable]
public class RealizationData : ScriptableObject
{
	[SerializeField]
	public List<RealizationInfo> allRealizationInfo = new List<RealizationInfo>();
}
