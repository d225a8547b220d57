using System;
using System.Collections.Generic;

//存档列表中的一条: index names the file and the thumbnail; gameTime in seconds
[Serializable]
public class ArchiveShowData
{
	public int index;
	public string sceneName = string.Empty;
	public float gameTime;
	public DateTime localTime;
	public List<string> taskDes = new List<string>();
}
