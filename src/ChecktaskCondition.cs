/*
 * Evaluates task conditions that InitCondition loads, keyed by id. CheckCd tests, in order: a
 * chance roll, a favorability threshold, learned skills, held items, finished side tasks and a
 * main-task range. It returns false at the first failure. The chance roll keeps a raised
 * per-condition chance in CurGailv between failed rolls and drops it once the whole condition
 * passes. CheckSceneCondition shows NPCs for conditions tied to the current scene, and
 * CheckPastTask marks saved tasks whose range no longer holds.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ChecktaskCondition
{
    private OneTaskConditionData curCondition;
    private System.Collections.Hashtable conditionData = new System.Collections.Hashtable();
    private List<OneTaskConditionData> sceneCondition = new List<OneTaskConditionData>();
    private System.Collections.Hashtable CurGailv = new System.Collections.Hashtable();

	// Use this for initialization
	public ChecktaskCondition ()
	{
	
	}

    /// <summary>
    /// Hashtable.Add throws on a repeated condition id. Conditions with a scene name are also
    /// listed in sceneCondition.
    /// </summary>
    public void InitCondition(List<OneTaskConditionData> data)
    {
        foreach (OneTaskConditionData condition in data)
        {
            conditionData.Add(condition.id, condition);
            if (condition.sceneName != string.Empty)
            {
                sceneCondition.Add(condition);
            }
        }
       
    }


	/// <summary>
	/// An empty id always passes and an unknown id fails. The looked-up condition stays in
	/// curCondition until the next call.
	/// </summary>
	public bool CheckCd (string conditionId)
    {
        if (conditionId == string.Empty)
        {
            return true;
        }
        curCondition = (OneTaskConditionData)conditionData[conditionId];
        if (null == curCondition)
        {
            return false;
        }
        if (curCondition.gaiLv != 0)
        {
            float gailv;
            if (!CurGailv.Contains(curCondition.id))
            {
                gailv = curCondition.gaiLv;
        }
            else
            {
               gailv = (float)CurGailv[curCondition.id];
        }
            // Random.value lies in [0,1], so sui ranges from 0 to 100. A miss moves the stored
            // chance toward 100: 30 becomes (30+10)/110*100 ≈ 36.4, then ≈ 42.2, while 100 stays
            // 100.
            float sui = UnityEngine.Random.value * 100;
            if (sui > gailv)
            {
                gailv += 10;
                gailv /= 110;
                gailv *= 100;
                if (CurGailv.Contains(curCondition.id))
                {
                    CurGailv[curCondition.id] = gailv;
                }
                else
                {
                    CurGailv.Add(curCondition.id, gailv);
    }
                return false;
            }
        }
      
        if (curCondition.haoGandu != string.Empty)
        {
            // Format is "type/value": the favorability of the named type must be at least value.
            string[] shuzu = curCondition.haoGandu.Split('/');
            if(Main.actorMgr.GetFavorability(TaskConfigure.GetFavorabilityType(shuzu[0])) < System.Int32.Parse(shuzu[1]))
            {
                return false;
            }
        }
		

       
        if (curCondition.wuGongId != string.Empty)
        {
            // A '|'-separated list of skill ids; every one must already be learned.
            string[] shuzu = curCondition.wuGongId.Split('|');
            foreach (string str in shuzu)
            {
                int id = GameData.ReadInt(str);
                if (!Main.actorMgr.GetMajor().skillCtrl.IsSkillLearned(id))
                {
                return false;
            }
            }

            
        }


        if (curCondition.itemId != string.Empty)
        {
            string[] shuzu = curCondition.itemId.Split('|');
            foreach (string str in shuzu)
            {
                if (str == string.Empty)
                {
                    continue;
                }
                // Each entry is either "itemId" or "itemId-count". The count defaults to 1, and
                // empty entries are skipped.
                string[] idCount = str.Split('-');
                int itemId = GameData.ReadInt(idCount[0]);
                int count = 1;
                if (idCount.Length == 2)
                {
                    count = GameData.ReadInt(idCount[1]);
                }
                if (!Main.itemMgr.HaveItem(itemId, count))
                {
                    return false;
                }
            }
        }
        



        if (curCondition.finishZhiTaskId != string.Empty)
        {
            string[] shuzu = curCondition.finishZhiTaskId.Split('|');
            foreach (string str in shuzu)
            {
                // Each '|' entry is split on '-', and its first two fields go to CheckFinishTask;
                // every entry must pass.
                string[] sArray = str.Split('-');
                if (!Main.taskMgr.CheckFinishTask(sArray[0], sArray[1]))
                {
                    return false;
                }
            }
        }

        if (curCondition.taskRang != string.Empty)
        {
            //startid-endid
            string[] shuzu = curCondition.taskRang.Split('|');
            // The start and end ids are separated by '|', each in "task-part" form, and are
            // checked against saved progress.
            if (!Main.checkTaskQJ.CheckIdIn(shuzu[0], shuzu[1]))
            {
                return false;
            }
        }
        // Only a fully passing check clears the raised chance, so the next evaluation starts again
        // from gaiLv.
        if (curCondition.gaiLv != 0)
        {
            DelGailv(conditionId);
        }


        return true;
    }



    /// <summary>
    /// For each current-scene condition that has NPC ids and is not yet marked finished, a passing
    /// CheckCd shows every '|'-listed NPC and records it with addHideNpc. Each call may roll the
    /// chance again.
    /// </summary>
    public void CheckSceneCondition()
    {
        string currentScene = Main.sceneMgr.GetCurrSceneName();
        foreach (OneTaskConditionData data in sceneCondition)
        {
            if (data.sceneName != string.Empty && currentScene == data.sceneName)
            {
                if (data.npcId != string.Empty)
                {
                    if (Main.taskMgr.CheckFinishTaskCondition(data.id))
                    {
                        continue;
                    }
                    if (this.CheckCd(data.id))
                    {
                        string[] npcidStr = data.npcId.Split('|');
                        foreach (string str in npcidStr)
                        {
                            int npcid = GameData.ReadInt(str);
                            Main.actorMgr.DisplayActor(npcid);
                            Main.taskMgr.addHideNpc(npcid.ToString());
                        }
                    }
                }
            }
        }
    }

    private void DelGailv(string id)
    {
        CurGailv.Remove(id);
    }

    /// <summary>
    /// Checks only saved tasks whose numeric task id is above 500, that have a condition id, and
    /// that are not yet past due. The condition id must exist in conditionData. If its range no
    /// longer contains saved progress, the entry is marked isPastDue.
    /// </summary>
    public void CheckPastTask(List<TaskSaveData> dataLst)
    {
        foreach (TaskSaveData oneData in dataLst)
        {
            int taskIndexNum = GameData.ReadInt(oneData.taskid);
            int partIndexNum = GameData.ReadInt(oneData.partid);
            if (taskIndexNum > 500 && oneData.conditionId != string.Empty && !(oneData.isPastDue))
            {
                OneTaskConditionData data = (OneTaskConditionData)conditionData[oneData.conditionId];
                if (data.taskRang != string.Empty)
                {
                    //startid-endid
                    string[] shuzu = data.taskRang.Split('|');
                    if (!Main.checkTaskQJ.CheckIdIn(shuzu[0], shuzu[1]))
                    {
                        oneData.isPastDue = true;
                    }
                }
            }
        }
    }
}
