/*
 * Save data of the pool level: its LevelState and a list of OneDiaoXiangData.
 */
using System.Collections.Generic;

// 五弦池存档
[System.Serializable]
public class WuXianChiData
{
	public LevelState state;
	public List<OneDiaoXiangData> dataLst = new List<OneDiaoXiangData>();
}
