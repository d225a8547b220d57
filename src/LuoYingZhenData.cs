/*
 * Saved LuoYingZhen puzzle: slab records, solved state and curSBXuHao.
 */
using System.Collections.Generic;

// 落英阵存档
[System.Serializable]
public class LuoYingZhenData
{
	public List<LuoYingZhenOneData> dataLst = new List<LuoYingZhenOneData>();
	public LevelState state;
	public int curSBXuHao;
}
