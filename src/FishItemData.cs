/*
 * Asset holding the fish table rows, walked in order by the catch roll.
 */
using UnityEngine;
using System.Collections.Generic;

//钓鱼表
[System.Serializable]
public class FishItemData : ScriptableObject
{
	[SerializeField]
	public List<OneFishData> allFishData = new List<OneFishData>();
}
