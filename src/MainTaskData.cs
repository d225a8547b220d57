using System.Collections.Generic;

// 任务段: one part of a task; nodes run from the first, nextid/jumpPartIdList name the parts after it
[System.Serializable]
public class MainTaskData
{
	public string id = string.Empty;
	public string nextid = string.Empty;
	public List<string> jumpPartIdList = new List<string>();
	public List<MainTaskNode> nodeList = new List<MainTaskNode>();
	//接任务条件 (ChecktaskCondition id), checked when the part is the first of its task
	public string conditionId = string.Empty;
	//任务窗口的标题与说明 (text keys)
	public string partTitle = string.Empty;
	public string partMsg = string.Empty;
	//小地图接任务标记
	public string sceneName = string.Empty;
	public float posX, posY, posZ;
	public string tishi = string.Empty;
}
