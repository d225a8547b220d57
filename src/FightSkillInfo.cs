// 主动技能表的一行; fCastDistance in metres, fCDTime in seconds
[System.Serializable]
public class FightSkillInfo
{
	public int nID;
	public string szName = string.Empty;
	public string szIcon = string.Empty;
	public string szTips = string.Empty;
	public SkillType eType = SkillType.Initiative;
	public float fCastDistance;
	public int nCostMP;
	/// <summary>
	/// When true, a cast with no valid enemy target fails.
	/// </summary>
	public bool bSelectTarget;
	/// <summary>
	/// None lets any inner power cast it; otherwise the running NeiGong must match.
	/// </summary>
	public NeiGongType eNeiGongType = NeiGongType.None;
	public float fCDTime;
}
