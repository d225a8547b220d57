using System.Collections.Generic;

// 播音表的一行: the Talk bundles of one story segment
[System.Serializable]
public class OneStoryRes
{
	public string bigId = string.Empty;
	public string smallId = string.Empty;
	public List<string> talks = new List<string>();
}
