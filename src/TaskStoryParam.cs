using System.Collections.Generic;

// 一段剧情: a story and the segments played of it
[System.Serializable]
public class TaskStoryParam
{
	public string bigId = string.Empty;
	public List<string> smallId = new List<string>();
}
