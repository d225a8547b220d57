using System.Collections.Generic;

// 任务: id 101-500 main line, 501-800 side, 801-999 chance; posnum orders the main line
[System.Serializable]
public class BigTaskData
{
	public string id = string.Empty;
	public int posnum;
	public string taskTitle = string.Empty;
	public string taskMsg = string.Empty;
	public List<MainTaskData> allParts = new List<MainTaskData>();
}
