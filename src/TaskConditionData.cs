/*
 * Loads condition rows from a DataTable into a serialized list, one entry per row. InitData then
 * builds an id lookup from that list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Data;
//任务达成条件
[System.Serializable]
public class TaskConditionData : ScriptableObject
{
    [SerializeField]
    public List<OneTaskConditionData> AllTaskConditionDt = new List<OneTaskConditionData>();
    /// <summary>
    /// Not serialized with the asset, so InitData must run after loading; a duplicate id, or a
    /// second InitData call, makes Hashtable.Add throw.
    /// </summary>
    Hashtable AllConditionHs = new Hashtable();

    public void ReadData(DataTable dtData)
    {
        // Appends without clearing, so repeated calls duplicate rows.
        for (int i = 0; i < dtData.Rows.Count; i++)
        {
            DataRow dr = dtData.Rows[i];
            OneTaskConditionData one = new OneTaskConditionData();
            one.SetData(dr.ItemArray);
            AllTaskConditionDt.Add(one);
        }
    }


    public void InitData()
    {
        foreach (OneTaskConditionData data in AllTaskConditionDt)
        {
            AllConditionHs.Add(data.id, data);
        }
    }

}



[System.Serializable]
public class OneTaskConditionData
{
    public string id;
    public string taskRang;
    public string haoGandu;
    public string wuGongId;
    public string itemId;
    public string finishZhiTaskId;
    public string npcId;
    public string sceneName;
    public float gaiLv;   
   
    public void SetData(object [] data)
    {
        // Columns are read by position, and at least nine are expected.
        id = data[0].ToString();
        taskRang = data[1].ToString();
        haoGandu = data[2].ToString();
        wuGongId = data[3].ToString();
        itemId = data[4].ToString();
        finishZhiTaskId = data[5].ToString();
        npcId = data[6].ToString();
        sceneName = data[7].ToString();
        gaiLv = GameData.ReadInt(data[8].ToString());
    }
}
