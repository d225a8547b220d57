/*
 * Holds the treasure chest table as a Unity asset of OneTreasureData rows.
 */
using UnityEngine;
using System.Collections.Generic;

//宝箱表
[System.Serializable]
public class TreasureData : ScriptableObject
{
	[SerializeField]
	public List<OneTreasureData> allTreasureData = new List<OneTreasureData>();
}
