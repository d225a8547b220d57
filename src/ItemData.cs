/*
 * Indexes the item table by id; Init must run before GetItemInfo, since Unity does not serialize
 * htItem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//物品表
[System.Serializable]
public class ItemData : ScriptableObject
{
	[SerializeField]
	public List<ItemInfo> allItemInfo = new List<ItemInfo>();
	Hashtable htItem = new Hashtable();

	public void Init()
	{
		htItem.Clear();
		foreach (ItemInfo info in allItemInfo)
		{
			// A duplicate nID makes Add throw and stops Init partway.
			htItem.Add(info.nID, info);
		}
	}

	// null for an unknown id
	public ItemInfo GetItemInfo(int id)
	{
		return (ItemInfo)htItem[id];
	}
}
