/*
 * A serializable table row whose buffList holds buff ids; it defaults to an empty list rather than
 * null.
 */
using System.Collections.Generic;

// 内功表的一行; szTips lines are split by '$'
[System.Serializable]
public class NeiGongInfo
{
	public int nID;
	public string szName = string.Empty;
	public string szTips = string.Empty;
	public string szIcon = string.Empty;
	public string szParticle = string.Empty;
	public NeiGongType eType = NeiGongType.None;
	public List<int> buffList = new List<int>();
}
