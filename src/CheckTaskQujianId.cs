/*
 * Decides whether saved main-task progress falls inside a range given by two "task-part" ids.
 * CheckIdIn goes through each saved entry from Main.taskMgr and compares task positions (posnum)
 * through CheckTaskId. When the saved task sits on a range boundary, it searches that task's part
 * graph from a start part, looking for the saved part. The search keeps its state in savePartId,
 * AllPartHash, branchIdLst and checkPartIdList. CheckPartN resets that state before each walk, and
 * the walk depends on that reset happening first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CheckTaskQujianId
{
    private List<TaskSaveData> ZhuTaskData;
    /// <summary>
    /// Part id of the saved entry being checked; the part walk ends with true when it reaches this
    /// id.
    /// </summary>
    private string savePartId;
    /// <summary>
    /// Parts already walked in the current search; the walk never queues them again.
    /// </summary>
    private List<string> checkPartIdList = new List<string>();
    private List<string> branchIdLst = new List<string>();
    /// <summary>
    /// Lookup from part id to MainTaskData for the big task being searched; it is rebuilt before
    /// every walk.
    /// </summary>
    private System.Collections.Hashtable AllPartHash = new System.Collections.Hashtable();

    public CheckTaskQujianId()
    {
    }

    private static CheckTaskQujianId instance = null;
    
    /// <summary>
    /// Creates the instance on the first call and returns that same instance on every later call.
    /// </summary>
    public static CheckTaskQujianId GetInstance()
    {
        if (null == instance)
        {
            return instance = new CheckTaskQujianId();
        }
        return instance;
    }

    /// <summary>
    /// Returns true at the first saved entry whose task lies strictly between the range's tasks.
    /// For a boundary task, it returns that entry's part-search result and does not look at later
    /// entries. Entries that match nothing are skipped, and if nothing matches at all the result is
    /// false.
    /// </summary>
    public bool CheckIdIn(string startId, string endId)
    {
        ZhuTaskData = Main.taskMgr.GetZhuTaskSave();
        foreach (TaskSaveData one in ZhuTaskData)
        {
            savePartId = one.partid;
            string startTask = GetTaskId(startId);
            string endTask = GetTaskId(endId);

            // Example: a saved posnum of 5 with start 3 and end 8 gives Between, so the result is
            // true. A saved posnum of 3 where the start task equals the end task gives Same.
            int state = CheckTaskId(one.taskid,startTask,endTask);
            if (state == Convert.ToInt32(TaskEnums.TaskBetweenResults.Between))
            {
                
                return true;
            }

            else if (state == Convert.ToInt32(TaskEnums.TaskBetweenResults.Same))
            {
                List<MainTaskData> partLst = Main.taskMgr.getBigtaskObj(startTask).allParts;
                string startQj = GetPartId(startId);
                string endQj = GetPartId(endId);
                // Same: both bounds lie in one task, so the walk runs from the start part up to
                // the end part.
                return CheckPartN(partLst,startQj,endQj,Convert.ToInt32(TaskEnums.TaskBetweenResults.Same));
            }

            else if (state == Convert.ToInt32(TaskEnums.TaskBetweenResults.EqualStart))
            {
                List<MainTaskData> partLst = Main.taskMgr.getBigtaskObj(startTask).allParts;

                string startQj = GetPartId(startId);

                // EqualStart: the range goes past this task, so "-1" is passed as the end id.
                // Unless some part carries that id, the walk covers every part reachable from the
                // start part.
                return CheckPartN(partLst,startQj, "-1", Convert.ToInt32(TaskEnums.TaskBetweenResults.Same));
            }

            else if (state == Convert.ToInt32(TaskEnums.TaskBetweenResults.EqaulEnd))
            {
                List<MainTaskData> partLst = Main.taskMgr.getBigtaskObj(endTask).allParts;
                
                // EqaulEnd: the walk starts at the first part in the task's list and stops at the
                // end part.
                string startQj = partLst[0].id;
                string endQj = GetPartId(endId);

                return CheckPartN(partLst,startQj,endQj,Convert.ToInt32(TaskEnums.TaskBetweenResults.Same));
            }
        }
        return false;
    }

    /// <summary>
    /// Looks up the saved, start and end big tasks and compares their posnum values. Returns 0 if
    /// any task is missing or the saved task is outside the range. The tests run in this order:
    /// strictly between, then Same (the start and end ids are equal), then EqualStart, then
    /// EqaulEnd.
    /// </summary>
    private int CheckTaskId(string saveid,string starid,string endid)
    {
       BigTaskData saveTaskData = Main.taskMgr.getBigtaskObj(saveid);
        if (null == saveTaskData)
        {
            Debug.LogError("not have this BigTask data:" + saveid);
            return 0;
        }
        BigTaskData starTaskData = Main.taskMgr.getBigtaskObj(starid);
        if (null == starTaskData)
        {
            Debug.LogError("not have this BigTask data:" + starid);
            return 0;
        }
        BigTaskData endTaskData = Main.taskMgr.getBigtaskObj(endid);
        if (null == endTaskData)
        {
            Debug.LogError("not have this BigTask data:" + endid);
            return 0;
        }

        int saveIndex = saveTaskData.posnum;
        int startIndex = starTaskData.posnum;
        int endIndex = endTaskData.posnum;

        if (saveIndex > startIndex && saveIndex < endIndex)
        {
            return Convert.ToInt32(TaskEnums.TaskBetweenResults.Between);
        }
        else if (saveIndex == startIndex && (starid == endid))
        {
            return Convert.ToInt32(TaskEnums.TaskBetweenResults.Same);
        }
        else if (saveIndex == startIndex)
        {
            return Convert.ToInt32(TaskEnums.TaskBetweenResults.EqualStart);
        }
        else if(saveIndex == endIndex)
        {
            return Convert.ToInt32(TaskEnums.TaskBetweenResults.EqaulEnd);
        }
        return 0;
    }

    /// <summary>
    /// Returns false if either part id is empty, which is what GetPartId gives for a malformed id.
    /// Otherwise it clears the search state, rebuilds the lookup and runs the walk; type is not
    /// read. A repeated part id makes Hashtable.Add throw.
    /// </summary>
    private bool CheckPartN(List<MainTaskData> allpart,string starid,string endid,int type)
    {
        if (starid == string.Empty || endid == string.Empty)
        {
            return false;
        }
        AllPartHash.Clear();
        checkPartIdList.Clear();
        branchIdLst.Clear();
        foreach (MainTaskData one in allpart)
        {
            AllPartHash.Add(one.id,one);
        }

        return CheckPartNum(starid,endid); 
    }

    /// <summary>
    /// branchIdLst is a work queue and its head is walked next; parts already walked are not queued
    /// again. Reaching savePartId gives true. An empty queue gives false.
    /// </summary>
    private bool CheckPartNum(string starid, string endid)
    {
        // A part id missing from the lookup logs an error and ends the whole search with false,
        // even if other parts are still queued.
        MainTaskData oneObj = (MainTaskData)AllPartHash[starid];
        if (oneObj == null)
        {
            Debug.LogError(Main.languageMgr.GetText("nojiedianid") + "  " + starid);
            return false;
        }
        // This test runs before the savePartId test, so the end part itself never counts as a hit.
        // The branch stops there without following its successors, and the walk resumes with the
        // next queued part.
        if (starid == endid)
        {
            branchIdLst.Remove(starid);
            if (branchIdLst.Count > 0)
            {
                return CheckPartNum(branchIdLst[0], endid);
            }
            return false;
        }
        if (starid == savePartId)
        {
            return true;
        }
        // Jump links take precedence: if a part has any, its nextid is ignored. nextid may list
        // several successors joined by '-'.
        if (oneObj.jumpPartIdList.Count > 0)
        {
            foreach (string str in oneObj.jumpPartIdList)
            {
                if (!branchIdLst.Contains(str) && !checkPartIdList.Contains(str))
                {
                    branchIdLst.Add(str);
                }
            }
        }
        else if (oneObj.nextid != string.Empty)
        {

            string [] ss = oneObj.nextid.Split('-');
            foreach (string str in ss)
            {
                if (!branchIdLst.Contains(str) && !checkPartIdList.Contains(str))
                {
                    branchIdLst.Add(str);
                }
            }
        }

        // The part is marked as walked before the next step, which keeps cycles from looping; each
        // queued part adds one level of recursion.
        branchIdLst.Remove(starid);
        checkPartIdList.Add(starid);
        if (branchIdLst.Count > 0)
        {
            return CheckPartNum(branchIdLst[0], endid);
        }
        return false;
    }


    /// <summary>
    /// First follows the first successor from starid, for at most allpart.Count steps, and queues
    /// any extra '-'-separated successors. Returns true if savePartId is met before endid, and
    /// false if the end part is itself the saved part. Then it follows each queued branch until it
    /// finds the saved part, reaches an empty nextid, or hits a part already walked.
    /// </summary>
    private bool CheckPart(List<MainTaskData> allpart, string starid, string endid, int type)
    {
        AllPartHash.Clear();
        checkPartIdList.Clear();
        branchIdLst.Clear();
        foreach (MainTaskData one in allpart)
        {
            AllPartHash.Add(one.id, one);
        }
        int allnum = allpart.Count;
        string tempId = starid;
        for (int i = 0; i < allnum; i++ )
        {
            if (tempId == endid)
            {
                if (tempId == savePartId)
                {
                    return false;
                }
                else
                {
                    break;
                }
            }
            if (tempId == savePartId)
            {
                return true;
            }
            checkPartIdList.Add(tempId);
            // Precondition: every successor id must be a key in AllPartHash.
            tempId = ((MainTaskData)AllPartHash[tempId]).nextid;
            if (tempId == string.Empty)
            {
                break;
            }
            string []  partIds = tempId.Split('-');
            int count = partIds.Length;
            if (count > 1)
            {
                for (int ij = 1;ij < count;ij++)
                {
                    branchIdLst.Add(partIds[ij]);
                }
                tempId = partIds[0];
            }
        }

        if (branchIdLst.Count > 0)
        {
            foreach (string str in branchIdLst)
            {
                tempId = str;
                // The allnum step cap bounds each branch walk even when the links form a cycle.
                for (int i = 0; i < allnum; i++)
                {
                    if (tempId == savePartId)
                    {
                        return true;
                    }
                    tempId = ((MainTaskData)AllPartHash[tempId]).nextid;
                    if (tempId == string.Empty)
                    {
                        break;
                    }

                    if (checkPartIdList.Contains(tempId))
                    {
                        break;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The task id is the text before the first '-'; an id with no '-' is returned whole.
    /// </summary>
    private string GetTaskId(string id)
    {  
        string[] sArray = id.Split('-');
        return sArray[0];
    }

    /// <summary>
    /// The part id is the second '-' field, so "12-3" gives "3". With no '-', it logs an error and
    /// returns empty, which CheckPartN treats as failure.
    /// </summary>
    private string GetPartId(string id)
    {
        string[] sArray = id.Split('-');
        if (sArray.Length < 2)
        {
            Debug.LogError(Main.languageMgr.GetText("nojiedianid"));
            return string.Empty;
        }
       
        return sArray[1];
    }


 
}
