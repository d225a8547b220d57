using UnityEngine;
using System.Collections;

/// <summary>
/// 战斗: casts a move (an active skill of the InitiativeSkill table) at a target or, with none, as a
/// swing at the enemies in front. A cast needs the move off cooldown, the MP it costs and, for a
/// move of an inner-power kind, the current NeiGong of that kind. Hits can miss (ShanBi) or be
/// critical (HuiXin); the damage shows as a floating number.
/// </summary>
public class Fighter
{
	//the normal attack, the move of a click on an enemy or on the ground
	public static int s_nNormalAttackID1 = 1;
	//action (clip and weapon trail) of a cast
	public static string s_strAttackAction = "Attack1";
	//a swing with no target hits enemies within this many degrees of the facing
	public static float s_fSwingAngle = 60f;
	//percent of damage each move level above 1 adds
	public static int s_nLevelDamage = 10;
	//percent of damage of a critical hit, BiSha added
	public static int s_nBaoJiDamage = 150;

	Actor actor = null;

	public Fighter(Actor i_actor)
	{
		actor = i_actor;
	}

	// Each frame (Actor.Update): an actor the player does not control strikes, while in a fight,
	// the nearest living enemy within reach of the normal attack.
	public void Update()
	{
		if (actor.IsBeControlled() || !actor.stateCtrl.IsInFight() || !CanUseSkill(s_nNormalAttackID1))
		{
			return;
		}
		Actor target = null;
		float fNear = Main.dataMgr.skillData.GetSkillInfo(s_nNormalAttackID1).fCastDistance;
		foreach (Actor other in Main.actorMgr.arrFightActor)
		{
			if (actor.attrCtrl.IsEnemy(other) && !other.stateCtrl.IsDead() && actor.moveCtrl.GetDistance(other) <= fNear)
			{
				fNear = actor.moveCtrl.GetDistance(other);
				target = other;
			}
		}
		if (target != null)
		{
			UseSkill(s_nNormalAttackID1, target, false);
		}
	}

	// Alive, the move off cooldown, enough MP, and the NeiGong kind the move needs running.
	public bool CanUseSkill(int i_nSkillID)
	{
		FightSkillInfo info = Main.dataMgr.skillData.GetSkillInfo(i_nSkillID);
		if (info == null || actor.stateCtrl.IsDead())
		{
			return false;
		}
		SkillStatus status = actor.skillCtrl.GetSkillStatus(i_nSkillID);
		if (status != null && status.IsCooling())
		{
			return false;
		}
		if (actor.attrCtrl.GetMP() < info.nCostMP)
		{
			return false;
		}
		NeiGong ng = actor.skillCtrl.GetCurNeiGong();
		return info.eNeiGongType == NeiGongType.None || (ng != null && ng.neiGongInfo.eType == info.eNeiGongType);
	}

	/// <summary>
	/// Casts the move. i_target null or not an enemy: the hero's selected enemy for a move that
	/// needs a target, otherwise a swing. Out of range the cast fails; for the hero's normal attack
	/// he first walks up and attacks on arrival. i_bFree: no cooldown and no MP (scripted casts).
	/// </summary>
	public bool UseSkill(int i_nSkillID, Actor i_target, bool i_bFree)
	{
		FightSkillInfo info = Main.dataMgr.skillData.GetSkillInfo(i_nSkillID);
		if (info == null || info.eType == SkillType.Passive)
		{
			return false;
		}
		if (!i_bFree && !CanUseSkill(i_nSkillID))
		{
			return false;
		}
		if (actor.stateCtrl.IsDead())
		{
			return false;
		}
		Actor target = _GetTarget(info, i_target);
		if (info.bSelectTarget && target == null)
		{
			return false;
		}
		if (target != null && actor.moveCtrl.GetDistance(target) > info.fCastDistance)
		{
			if (i_nSkillID == s_nNormalAttackID1 && actor.IsBeControlled())
			{
				Vector3 v3 = actor.ai.moveAI.GetMiddlePoint(target.moveCtrl.GetPosition(), actor.moveCtrl.GetPosition(), info.fCastDistance * 0.5f);
				actor.moveCtrl.MoveTo(v3 == Vector3.zero ? target.moveCtrl.GetPosition() : v3);
				actor.moveCtrl.SetLeftClickTargetAfterMoveTo(target);
			}
			return false;
		}

		SkillStatus status = actor.skillCtrl.GetSkillStatus(i_nSkillID);
		if (!i_bFree)
		{
			if (status != null)
			{
				status.fCanUseTime = Time.time + status.GetCDTime();
			}
			actor.attrCtrl.ChangeMP(-info.nCostMP);
		}
		if (target != null)
		{
			actor.moveCtrl.Look(target.moveCtrl.GetPosition() - actor.moveCtrl.GetPosition());
		}
		float fTime = actor.aniCtrl.Play(s_strAttackAction);
		actor.equipCtrl.DisplayTrail(s_strAttackAction, fTime);
		actor.stateCtrl.EnterFight();

		int nLevel = status != null ? status.nLevel : 1;
		if (target != null)
		{
			_Hit(target, info, nLevel);
		}
		else
		{
			foreach (Actor enemy in new ArrayList(Main.actorMgr.arrFightActor))
			{
				if (actor.attrCtrl.IsEnemy(enemy) && !enemy.stateCtrl.IsDead() && actor.moveCtrl.GetDistance(enemy) <= info.fCastDistance
					&& actor.moveCtrl.GetActorAngle(enemy, true) <= s_fSwingAngle)
				{
					_Hit(enemy, info, nLevel);
				}
			}
		}
		if (actor.IsBeControlled() && status != null && FightUIInterface.uiInterface != null)
		{
			FightUIInterface.UpdataPlayMsg(UIUpdateDataType.SkillCDTime, i_nSkillID);
		}
		Main.bUpdateUI = true;
		return true;
	}

	/// <summary>
	/// Damage of one hit: WuLiGongJi raised by the move level, plus for an inner-power move the
	/// NeiGongShangHai of its kind over the target's NeiGongFangYu, less the target's WuLiFangYu
	/// (WuLiPoFang percent of it ignored); then QiangGong and the target's JianShang percents, and a
	/// critical's s_nBaoJiDamage plus BiSha percent. At least 1.
	/// </summary>
	public int GetDamage(Actor i_target, FightSkillInfo i_info, int i_nLevel, bool i_bBaoJi)
	{
		AttributeController att = actor.attrCtrl;
		AttributeController def = i_target.attrCtrl;
		int nAttack = att.GetAttribute(AttributeType.WuLiGongJi) * (100 + (i_nLevel - 1) * s_nLevelDamage) / 100;
		switch (i_info.eNeiGongType)
		{
			case NeiGongType.YinXing:
				nAttack += Mathf.Max(0, att.GetAttribute(AttributeType.YinXingNeiGongShangHai) - def.GetAttribute(AttributeType.YinXingNeiGongFangYu));
				break;
			case NeiGongType.YangXing:
				nAttack += Mathf.Max(0, att.GetAttribute(AttributeType.YangXingNeiGongShangHai) - def.GetAttribute(AttributeType.YangXingNeiGongFangYu));
				break;
			case NeiGongType.DuXing:
				nAttack += Mathf.Max(0, att.GetAttribute(AttributeType.DuXingNeiGongShangHai) - def.GetAttribute(AttributeType.DuXingNeiGongFangYu));
				break;
			case NeiGongType.HunYuan:
				nAttack += Mathf.Max(0, att.GetAttribute(AttributeType.HunYuanNeiGongShangHai) - def.GetAttribute(AttributeType.HunYuanNeiGongFangYu));
				break;
		}
		int nDefence = def.GetAttribute(AttributeType.WuLiFangYu) * (100 - Mathf.Clamp(att.GetAttribute(AttributeType.WuLiPoFang), 0, 100)) / 100;
		int nDamage = Mathf.Max(1, nAttack - nDefence);
		nDamage = nDamage * (100 + att.GetAttribute(AttributeType.QiangGong)) / 100;
		nDamage = nDamage * Mathf.Max(0, 100 - def.GetAttribute(AttributeType.JianShang)) / 100;
		if (i_bBaoJi)
		{
			nDamage = nDamage * (s_nBaoJiDamage + att.GetAttribute(AttributeType.BiSha)) / 100;
		}
		return Mathf.Max(1, nDamage);
	}

	Actor _GetTarget(FightSkillInfo i_info, Actor i_target)
	{
		if (i_target != null && !i_target.stateCtrl.IsDead() && actor.attrCtrl.IsEnemy(i_target))
		{
			return i_target;
		}
		Actor selected = Main.actorMgr.GetCurSelectedActor();
		if (i_info.bSelectTarget && actor.IsBeControlled() && selected != null && !selected.stateCtrl.IsDead() && actor.attrCtrl.IsEnemy(selected))
		{
			return selected;
		}
		return null;
	}

	void _Hit(Actor i_target, FightSkillInfo i_info, int i_nLevel)
	{
		bool bNPC = i_target.attrCtrl.IsNPC();
		if (Random.Range(0, 100) < i_target.attrCtrl.GetAttribute(AttributeType.ShanBi))
		{
			i_target.stateCtrl.EnterFight();
			_ShowNumber(i_target, 0, SceneEffectType.ShanBi, bNPC);
			return;
		}
		bool bBaoJi = Random.Range(0, 100) < actor.attrCtrl.GetAttribute(AttributeType.HuiXin);
		int nDamage = GetDamage(i_target, i_info, i_nLevel, bBaoJi);
		_ShowNumber(i_target, nDamage, bBaoJi ? SceneEffectType.BaoJi : SceneEffectType.CutNum, bNPC);
		i_target.attrCtrl.ChangeAttribute(AttributeType.HP, -nDamage, true);
	}

	void _ShowNumber(Actor i_target, int i_nNum, SceneEffectType i_eType, bool i_bNPC)
	{
		if (FightUIInterface.uiInterface != null && i_target.GetObject() != null)
		{
			FightUIInterface.StartNumberEffect(i_target.GetObject(), i_nNum, i_eType, i_bNPC);
		}
	}
}
