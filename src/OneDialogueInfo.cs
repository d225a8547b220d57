using System.Collections.Generic;

// 对话表的一行: lines and their voices ("no" or "" = silent)
[System.Serializable]
public class OneDialogueInfo
{
	public int id;
	public List<string> contentlst = new List<string>();
	public List<string> voicelst = new List<string>();
}
