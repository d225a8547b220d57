using System.Collections.Generic;

// 任务存档: the current part of each task taken, and the parts finished
[System.Serializable]
public class TaskArchive
{
	public List<TaskSaveData> curTaskLst = new List<TaskSaveData>();
	public List<TaskSaveData> finishTaskLst = new List<TaskSaveData>();
}
