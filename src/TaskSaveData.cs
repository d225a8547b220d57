/*
 * Serializable record of one task part: its scene and position, ids, the text shown for the task
 * and part, and the fight conditions that TriggerGame checks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class TaskSaveData{

    public SceneName sceneName;
    public float posX, posY, posZ;
    public bool isPastDue;//是否不能接

    public string taskid = string.Empty;
    public string partid = string.Empty;
    public string sceneNameStr = string.Empty;
    public string taskMsg = string.Empty;
    public string partMsg = string.Empty;
    public string taskTitle = string.Empty;
    public string partTitle = string.Empty;
    public List<FightCondition> conditions = new List<FightCondition>();
    public string conditionId = string.Empty;
    public string tishi = string.Empty;//成就的提示文本
}
