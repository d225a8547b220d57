// 领悟表的一行: a skill learnt by realization and the skill points it costs
[System.Serializable]
public class RealizationInfo
{
	public int nID;
	public int nSkillID;
	public int nSkillPoint;
}
