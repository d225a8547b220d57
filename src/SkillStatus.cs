using UnityEngine;

// 已学的招式: the table row, level, cooldown end (Time.time) and, for a passive move, whether it is on
public class SkillStatus
{
	public FightSkillInfo fightSkillInfo;
	public string strName = string.Empty;
	public int nLevel = 1;
	public float fCanUseTime = 0f;
	public bool bActive = false;

	public SkillStatus(FightSkillInfo i_info, int i_nLevel)
	{
		fightSkillInfo = i_info;
		strName = i_info.szName;
		nLevel = i_nLevel;
	}

	public float GetCDTime()
	{
		return fightSkillInfo.fCDTime;
	}

	public bool IsCooling()
	{
		return Time.time < fCanUseTime;
	}
}
