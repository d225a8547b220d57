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
    Hashtable AllConditionHs = new Hashtable();

    /// <summary>
    /// Rows are appended, never replaced. Columns 0–8 must follow the order SetData reads.
    /// </summary>
    public void ReadData(DataTable dtData)
    {
        for (int i = 0; i < dtData.Rows.Count; i++)
        {
            DataRow dr = dtData.Rows[i];
            OneTaskConditionData one = new OneTaskConditionData();
            one.SetData(dr.ItemArray);
            AllTaskConditionDt.Add(one);
        }
    }


    /// <summary>
    /// Hashtable.Add throws on a repeated id, so ids must be unique and InitData must run only
    /// once.
    /// </summary>
    public void InitData()
    {
        foreach (OneTaskConditionData data in AllTaskConditionDt)
        {
            AllConditionHs.Add(data.id, data);
        }
    }

}
