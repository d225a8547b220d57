/*
 * Turns a DataTable of NPC rows into a serializable asset list, reading each row by column
 * position.
 */
using System.Collections.Generic;
using System.Data;
using UnityEngine;

[System.Serializable]
public class NPCExcelData:ScriptableObject{
	[SerializeField]
	public List<NpcData> allNpcData = new List<NpcData>();

	public void SetData(DataTable data)
	{
		foreach(DataRow rowData in data.Rows){
			NpcData tData = new NpcData();
			tData.init(rowData.ItemArray);
			allNpcData.Add(tData);
		}
	}
}

[System.Serializable]
public class NpcData{
	public int id;
	public string name;
	public string resourceName;
	public string jiNengIds;
	
	/// <summary>
	/// Columns 0 to 3 give id, name, resource name and a dash-separated skill id string.
	/// </summary>
	public void init(object[] data) {
		id = GameData.ReadInt(data[0]);
		name = data[1].ToString ();
		resourceName = data[2].ToString();
		jiNengIds = data[3].ToString();
	}
}
