/*
 * Checks a task part's end-of-fight conditions each time Update is called. On the first condition
 * met, it records that condition's ntid as the current node and restarts the part as a task.
 * Conditions are tried in list order and the first match ends the scan, so their order sets
 * priority. Kill, blood and time conditions are skipped unless the part's scene is the current
 * one, while a succeedLevel condition of any other type fires regardless of scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// 战斗中触发条件检测
/// </summary>
public class TriggerGame{
    string curtaskid;
    string curpartid;

    /// <summary>
    /// 检测每条任务的最后结束条件
    /// </summary>
    /// <param name="savedata">所有任务的临时存储</param>
    public void Update(TaskSaveData savedata)
    {
        curtaskid = savedata.taskid;
        curpartid = savedata.partid;

        for (int i=0;i<savedata.conditions.Count;i++)
        {
            FightCondition condition = savedata.conditions[i];
            if (condition.type== Endfight.None )//杀死某对象条件
            {
                if (savedata.sceneName.ToString() != Main.sceneMgr.GetCurrSceneName())
                {
                    continue;
                }
                // A kill condition needs both halves: either no troop or a dead troop, and either
                // no npc list or every listed npc dead.
                bool isTeamDead = false;
                if (condition.troopid != string.Empty)//如果队伍全灭  直接进入跳转
                {

                    if (Main.actorMgr.IsTeamDead(GameData.ReadInt(condition.troopid)))//如果队伍全灭  
                    {
                        isTeamDead = true;
                    }
                }
                else//没有选择队伍  也同步执行下面的判断（选择了npcid情况）   
                {
                    isTeamDead = true;
                }
                
                bool isAllDead = true;
                if (condition.npcIds != string.Empty)
                {
                    string[] tempNpcIds = condition.npcIds.Split('-');   // 遍历每个参与的npc 
                    foreach (string tempId in tempNpcIds)
                    {
                        if (!Main.actorMgr.IsActorDead(GameData.ReadInt(tempId)))//判断每个npc是否存活
                        {
                            isAllDead = false;
                            break;
                        }
                        

                    }

                }
                else
                {
                    isAllDead = true;//npc  列表为空
                }

                if (isAllDead && isTeamDead )
                {
                    Main.taskMgr.curNodeId = condition.ntid;
                    gotoTask();
                    break;
                }
            }
            else if (condition.type == Endfight.blood)//血量少于某值条件
            {
                if (savedata.sceneName.ToString() != Main.sceneMgr.GetCurrSceneName())
                {
                    continue;
                }
                float value = Main.actorMgr.GetActorHPRatio(GameData.ReadInt(condition.npcId));
                // blood is a percentage: with blood 30, an HP ratio of 0.29 fires and 0.30 does
                // not.
                if (value < condition.blood / 100f)
                {
                    Main.taskMgr.curNodeId = condition.ntid;
                    gotoTask();
                    break;
                }
            }
            else if (condition.type == Endfight.time)//时间超时
            {
                if (savedata.sceneName.ToString() != Main.sceneMgr.GetCurrSceneName())
                {
                    continue;
                }
                // The countdown subtracts frame time, so the condition fires once times drops
                // below zero.
                condition.times -= Time.deltaTime;
                if (condition.times < 0)
                {
                    Main.taskMgr.curNodeId = condition.ntid;
                    gotoTask();
                    break;
                }
            }
            else if (condition.succeedLevel == true)//可以通关（车轮战为最后一关） 
            {
                Main.taskMgr.curNodeId = condition.ntid;
                gotoTask();
                break;
            }
        }
    }

    /// <summary>
    /// Turns condition checking off and sets ignoreFight before starting the task id built as
    /// taskid-partid; for example, "12" and "3" give "12-3".
    /// </summary>
    private void gotoTask()
    {
        Main.taskMgr.fightConditionCheck = false;
        List<string> taskList = new List<string>();
        string id = curtaskid + "-" + curpartid;

        taskList.Add(id);
        Main.taskMgr.ignoreFight = true;
        Main.taskMgr.StartTask(taskList);

    }

}
