// 武功表的一行: a martial art of one hero and the skills (moves) it teaches
[System.Serializable]
public class WuGongInfo
{
	public int nID;
	public string szName = string.Empty;
	public string szIcon = string.Empty;
	public string szTips = string.Empty;
	public int nActorID;
	public int[] arrSkillID = new int[0];
}
