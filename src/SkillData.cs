/*
 * Indexes the skill list by id in Init; GetSkillInfo finds nothing until Init has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//主动技能表
[System.Serializable]
public class SkillData : ScriptableObject
{
	[SerializeField]
	public List<FightSkillInfo> allSkillInfo = new List<FightSkillInfo>();
	Hashtable htSkill = new Hashtable();

	public void Init()
	{
		htSkill.Clear();
		foreach (FightSkillInfo info in allSkillInfo)
		{
			// A duplicate nID throws here.
			htSkill.Add(info.nID, info);
		}
	}

	// null for an unknown id
	public FightSkillInfo GetSkillInfo(int id)
	{
		return (FightSkillInfo)htSkill[id];
	}
}
