using UnityEngine;
using System.Collections;

/// <summary>
/// 属性控制: base values from the FightingNPC table, extras from equipment and buffs, current HP
/// and MP, level and exp, name, sex and team. HP stays between 0 and MaxHP; reaching 0 kills.
/// </summary>
public class AttributeController
{
	//exp needed for the next level = level * s_nExpPerLevel
	public static int s_nExpPerLevel = 100;
	//seconds between two HP/MP recoveries
	public static float s_fRecoverTime = 1f;

	Actor actor = null;
	//AttributeType -> Attribute (every type but None and HP)
	Hashtable htAttr = new Hashtable();
	int nHP = 0;
	int nMP = 0;
	int nExp = 0;
	string strName = string.Empty;
	SexType eSexType = SexType.None;
	TeamFlag eTeam = TeamFlag.Neutral;
	float fNextRecoverTime = 0f;

	public AttributeController(Actor i_actor)
	{
		actor = i_actor;
		foreach (AttributeType eType in System.Enum.GetValues(typeof(AttributeType)))
		{
			if (eType != AttributeType.None && eType != AttributeType.HP)
			{
				htAttr[eType] = new Attribute();
			}
		}
		NPCInfo npcInfo = actor.GetNPCInfo();
		if (npcInfo != null)
		{
			strName = npcInfo.szName;
			eSexType = npcInfo.eSexType;
		}
		FightNPCInfo fightInfo = Main.dataMgr.fightNpcData.GetFightNPCInfo(actor.GetID());
		if (fightInfo != null)
		{
			foreach (AttributeAddInfo info in fightInfo.arrAttribute)
			{
				if (htAttr.Contains(info.eAttrType))
				{
					((Attribute)htAttr[info.eAttrType]).nBaseValue += info.nAttrValue;
				}
			}
		}
		Attribute level = (Attribute)htAttr[AttributeType.Level];
		level.nBaseValue = Mathf.Max(1, level.nBaseValue);

		if (ActorManager.IsPartyID(actor.GetID()))
		{
			eTeam = TeamFlag.Player;
		}
		else if (actor.GetNpcType() == NPCType.Fight)
		{
			eTeam = TeamFlag.Enemy;
		}
		HPMPToFull();
	}

	// Recovery each second while alive.
	public void Update()
	{
		if (Time.time < fNextRecoverTime)
		{
			return;
		}
		fNextRecoverTime = Time.time + s_fRecoverTime;
		if (actor.stateCtrl.IsDead())
		{
			return;
		}
		int nOldHP = nHP;
		int nOldMP = nMP;
		nHP = Mathf.Clamp(nHP + GetAttribute(AttributeType.HPRecovery), 0, GetMaxHP());
		nMP = Mathf.Clamp(nMP + GetAttribute(AttributeType.MPRecovery), 0, GetMaxMP());
		if (nHP != nOldHP || nMP != nOldMP)
		{
			Main.bUpdateUI = true;
		}
	}

	// HP is the current value; every other type is base plus extra.
	public int GetAttribute(AttributeType i_eType)
	{
		if (i_eType == AttributeType.HP)
		{
			return nHP;
		}
		Attribute attr = (Attribute)htAttr[i_eType];
		if (attr == null)
		{
			return 0;
		}
		return attr.nBaseValue + attr.nExtraValue;
	}

	/// <summary>
	/// HP: heal (+) or hurt (-), kept in 0..MaxHP; a dead actor takes no change, and 0 kills.
	/// Others: i_bBase true changes the base value (items), false the extra (equipment, buffs).
	/// </summary>
	public void ChangeAttribute(AttributeType i_eType, int i_nValue, bool i_bBase)
	{
		if (i_eType == AttributeType.HP)
		{
			if (actor.stateCtrl != null && actor.stateCtrl.IsDead())
			{
				return;
			}
			if (i_nValue < 0 && eTeam == TeamFlag.Player && Main.actorMgr.IsWuDi())
			{
				return;
			}
			nHP = Mathf.Clamp(nHP + i_nValue, 0, GetMaxHP());
			Main.bUpdateUI = true;
			if (i_nValue < 0 && actor.stateCtrl != null)
			{
				actor.stateCtrl.EnterFight();
			}
			if (nHP == 0 && actor.deathCtrl != null)
			{
				actor.deathCtrl.Dead();
			}
			return;
		}
		Attribute attr = (Attribute)htAttr[i_eType];
		if (attr == null)
		{
			return;
		}
		if (i_bBase)
		{
			attr.nBaseValue += i_nValue;
		}
		else
		{
			attr.nExtraValue += i_nValue;
		}
		nHP = Mathf.Min(nHP, GetMaxHP());
		nMP = Mathf.Min(nMP, GetMaxMP());
		Main.bUpdateUI = true;
	}

	// Sets HP, kept in 0..MaxHP; 0 kills.
	public void SetHP(int i_nHP)
	{
		ChangeAttribute(AttributeType.HP, Mathf.Clamp(i_nHP, 0, GetMaxHP()) - nHP, true);
	}

	public int GetMP()
	{
		return nMP;
	}

	// Spends (-) or restores (+) MP, kept in 0..MaxMP.
	public void ChangeMP(int i_nValue)
	{
		nMP = Mathf.Clamp(nMP + i_nValue, 0, GetMaxMP());
		Main.bUpdateUI = true;
	}

	public void HPMPToFull()
	{
		nHP = GetMaxHP();
		nMP = GetMaxMP();
		Main.bUpdateUI = true;
	}

	public int GetMaxHP()
	{
		return Mathf.Max(1, GetAttribute(AttributeType.MaxHP));
	}

	public int GetMaxMP()
	{
		return Mathf.Max(1, GetAttribute(AttributeType.MaxMP));
	}

	// Adds exp; returns the number of levels gained (each refills HP and MP).
	public int AddExp(int i_nExp)
	{
		int nLevels = 0;
		nExp += Mathf.Max(0, i_nExp);
		while (nExp >= GetUpgradeExp())
		{
			nExp -= GetUpgradeExp();
			((Attribute)htAttr[AttributeType.Level]).nBaseValue += 1;
			nLevels++;
		}
		if (nLevels > 0)
		{
			HPMPToFull();
		}
		return nLevels;
	}

	public int GetUpgradeExp()
	{
		return GetAttribute(AttributeType.Level) * s_nExpPerLevel;
	}

	public string GetName()
	{
		return strName;
	}

	public void SetName(string i_strName)
	{
		strName = i_strName;
		Main.bUpdateUI = true;
	}

	public SexType GetSexType()
	{
		return eSexType;
	}

	public TeamFlag GetTeam()
	{
		return eTeam;
	}

	public void SetTeam(TeamFlag i_eTeam)
	{
		eTeam = i_eTeam;
		Main.bUpdateUI = true;
		Main.bUpdateMiniMap = true;
	}

	public bool IsNeutral()
	{
		return eTeam == TeamFlag.Neutral || eTeam == TeamFlag.AbsoluteNeutral;
	}

	public bool IsAbsoluteNeutral()
	{
		return eTeam == TeamFlag.AbsoluteNeutral;
	}

	// Two actors are enemies when both take sides and the sides differ.
	public bool IsEnemy(Actor i_actor)
	{
		if (i_actor == null || i_actor == actor || IsNeutral() || i_actor.attrCtrl.IsNeutral())
		{
			return false;
		}
		return eTeam != i_actor.attrCtrl.GetTeam();
	}

	// Not one of the party (floating numbers use the NPC style).
	public bool IsNPC()
	{
		return !ActorManager.IsPartyID(actor.GetID());
	}

	// The base values, exp, HP and MP into the save; equipment and buff extras are made again.
	public void CreateArchive(PartyArchive i_archive)
	{
		i_archive.nExp = nExp;
		i_archive.nHP = nHP;
		i_archive.nMP = nMP;
		i_archive.htBaseAttr.Clear();
		foreach (DictionaryEntry de in htAttr)
		{
			i_archive.htBaseAttr[de.Key] = ((Attribute)de.Value).nBaseValue;
		}
	}

	// After the equipment and NeiGong are back, so HP and MP keep within their maxima.
	public void LoadArchive(PartyArchive i_archive)
	{
		foreach (DictionaryEntry de in i_archive.htBaseAttr)
		{
			if (htAttr.Contains(de.Key))
			{
				((Attribute)htAttr[de.Key]).nBaseValue = (int)de.Value;
			}
		}
		nExp = i_archive.nExp;
		nHP = Mathf.Clamp(i_archive.nHP, 0, GetMaxHP());
		nMP = Mathf.Clamp(i_archive.nMP, 0, GetMaxMP());
		Main.bUpdateUI = true;
	}

	public void GetRoleStatus(RoleStatus i_roleStatus)
	{
		i_roleStatus.nID = actor.GetID();
		i_roleStatus.szName = strName;
		i_roleStatus.nLevel = GetAttribute(AttributeType.Level);
		i_roleStatus.nHP = nHP;
		i_roleStatus.nMaxHP = GetMaxHP();
		i_roleStatus.nMP = nMP;
		i_roleStatus.nMaxMP = GetMaxMP();
		i_roleStatus.nLockMP = 0;
		i_roleStatus.nHPRecover = GetAttribute(AttributeType.HPRecovery);
		i_roleStatus.nMPRecover = GetAttribute(AttributeType.MPRecovery);
		i_roleStatus.nExp = nExp;
		i_roleStatus.nUpgradeExp = GetUpgradeExp();
		i_roleStatus.htAttr = htAttr;
	}
}
