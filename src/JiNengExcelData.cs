/*
 * Turns a DataTable of skill rows into a serializable asset list, reading each row by column
 * position.
 */
using System.Collections.Generic;
using System.Data;
using UnityEngine;

[System.Serializable]
public class JiNengExcelData:ScriptableObject{

	[SerializeField]
	public List<JiNengData> allJiNengData = new List<JiNengData>();

	public void SetData(DataTable data)
	{
		foreach(DataRow rowData in data.Rows){
			JiNengData tData = new JiNengData();
			tData.init(rowData.ItemArray);
			allJiNengData.Add(tData);
		}
	}
}

[System.Serializable]
public class JiNengData{
	public int id;
	public string name;
	public string animationName;
	public string texiaoName;
	public string gugeTexiaoNames;

	/// <summary>
	/// Reads columns 0 to 4 in order: id, name, animation name, and the two dash-separated name
	/// lists that playAni splits.
	/// </summary>
	public void init(object[] data) {
		id = GameData.ReadInt(data[0]);
		name = data[1].ToString ();
		animationName = data[2].ToString();
		texiaoName = data[3].ToString();
		gugeTexiaoNames = data[4].ToString ();
	}
}
