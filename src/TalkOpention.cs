using System.Collections.Generic;

// 对话选项: text key, favorability gain for hgid, next node
[System.Serializable]
public class TalkOpention
{
	public string TalkKey = string.Empty;
	public int haogan;
	public int hgid;
	public string ntid = string.Empty;
	public List<Requirement> requirement = new List<Requirement>();
}
