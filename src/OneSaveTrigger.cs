// 自动存档触发表的一行: a task and its part
[System.Serializable]
public class OneSaveTrigger
{
	public string taskid = string.Empty;
	public string partid = string.Empty;
}
