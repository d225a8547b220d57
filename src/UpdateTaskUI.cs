/*
 * Keeps the list of task prompts for the current scene and hands it to the fight UI. TaskPrompt
 * rebuilds the list and records the scene, addPromptTask and removePromptTask edit it,
 * FindPromptTask looks up a task and part pair, and UpdateTaskPromt pushes the list to the UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateTaskUI {
    string curSceneName;
    List<MiniMapTaskPos> curShowNpcData = new List<MiniMapTaskPos>();

    /// <summary>
    /// ui开始的任务提示
    /// </summary>
    public void TaskPrompt(List<MiniMapTaskPos> datalist)
    {
        curShowNpcData.Clear();
        curSceneName = Application.loadedLevelName;
        foreach (MiniMapTaskPos task in datalist)
        {
            // Only tasks in the loaded scene with a TaskId under 800 are kept.
            if (task.sceneName == curSceneName && task.TaskId < 800)
            {
                curShowNpcData.Add(task);
            }
        }
    }

    /// <summary>
    /// 去除接任务提示
    /// </summary>
    public void  removePromptTask(string  taskId, string partId)
    {
        int _taskId=GameData.ReadInt(taskId);
        int _partId = GameData.ReadInt(partId);
        foreach (MiniMapTaskPos task in curShowNpcData)
        {
            if (_taskId == task.TaskId && _partId == task.PartId)
            {
                // Only the first match is removed. The break is needed because the list changed
                // inside the foreach.
                curShowNpcData.Remove(task);
                break;
            }
        }
    }

    /// <summary>
    /// 运行每段时候更新
    /// </summary>
    public void UpdateTaskPromt()
    {
       FightUIInterface.ShowTaskPrompt(curShowNpcData);
    }

    public void addPromptTask(MiniMapTaskPos data)
    {
        // Compares against the scene recorded by the last TaskPrompt call, so before any such call
        // nothing is added.
        if (data.sceneName == curSceneName && data.TaskId < 800)
        {
            curShowNpcData.Add(data);
        }
    }

    public bool FindPromptTask(int taskId,int partId)
    {
        foreach (MiniMapTaskPos task in curShowNpcData)
        {
            if (task.TaskId == taskId&&task.PartId == partId)
            {

                return true;
            }

        }
        return false;
    }
}
