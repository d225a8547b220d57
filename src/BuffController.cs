using UnityEngine;
using System.Collections;

/// <summary>
/// Buff控制: the buffs on one actor. While a buff lasts its attributes count as extras, except HP,
/// which is dealt (or healed) once per tick. fTime 0 lasts until removed; adding a buff again
/// restarts its time.
/// </summary>
public class BuffController
{
	public static float s_fTickTime = 1f;

	Actor actor = null;
	//buff id -> end time (0 = no end)
	Hashtable htBuff = new Hashtable();
	float fNextTickTime = 0f;

	public BuffController(Actor i_actor)
	{
		actor = i_actor;
	}

	// i_nOdds: chance in percent; i_bUpdateUI: redraw the HUD.
	public void AddBuff(int i_nBuffID, Actor i_caster, int i_nOdds, bool i_bUpdateUI)
	{
		BuffInfo info = Main.dataMgr.buffData.GetBuffInfo(i_nBuffID);
		if (info == null)
		{
			Debug.LogError("No buff " + i_nBuffID);
			return;
		}
		if (actor.stateCtrl != null && actor.stateCtrl.IsDead())
		{
			return;
		}
		if (i_nOdds < 100 && Random.Range(0, 100) >= i_nOdds)
		{
			return;
		}
		if (!htBuff.Contains(i_nBuffID))
		{
			_Apply(info, 1);
		}
		htBuff[i_nBuffID] = info.fTime > 0f ? Time.time + info.fTime : 0f;
		if (i_caster != null && i_caster.attrCtrl.IsEnemy(actor))
		{
			actor.stateCtrl.EnterFight();
		}
		if (i_bUpdateUI)
		{
			Main.bUpdateUI = true;
		}
	}

	public void RemoveBuff(int i_nBuffID, bool i_bUpdateUI)
	{
		if (!htBuff.Contains(i_nBuffID))
		{
			return;
		}
		htBuff.Remove(i_nBuffID);
		BuffInfo info = Main.dataMgr.buffData.GetBuffInfo(i_nBuffID);
		if (info != null)
		{
			_Apply(info, -1);
		}
		if (i_bUpdateUI)
		{
			Main.bUpdateUI = true;
		}
	}

	// The buffs on the actor, as the HUD lists them.
	public void GetRoleStatus(RoleStatus i_roleStatus)
	{
		i_roleStatus.arrBuff.Clear();
		foreach (DictionaryEntry de in htBuff)
		{
			i_roleStatus.arrBuff.Add(new BuffStatus((int)de.Key));
		}
	}

	// The lasting buffs (equipment, inner power) into the save; timed ones end with the game.
	public void CreateArchive(PartyArchive i_archive)
	{
		i_archive.arrBuffID.Clear();
		foreach (DictionaryEntry de in htBuff)
		{
			if ((float)de.Value == 0f)
			{
				i_archive.arrBuffID.Add((int)de.Key);
			}
		}
	}

	// The lasting buffs as saved, in place of those the remade actor got from its default equipment.
	public void LoadArchive(PartyArchive i_archive)
	{
		foreach (int nBuffID in _GetBuffs(false))
		{
			RemoveBuff(nBuffID, false);
		}
		foreach (int nBuffID in i_archive.arrBuffID)
		{
			AddBuff(nBuffID, actor, 100, false);
		}
	}

	// Ends the timed buffs (on death); lasting ones such as equipment buffs stay.
	public void ClearTimedBuff()
	{
		foreach (int nBuffID in _GetBuffs(true))
		{
			RemoveBuff(nBuffID, true);
		}
	}

	public void Update()
	{
		foreach (int nBuffID in _GetBuffs(true))
		{
			if (Time.time >= (float)htBuff[nBuffID])
			{
				RemoveBuff(nBuffID, true);
			}
		}
		if (Time.time < fNextTickTime)
		{
			return;
		}
		fNextTickTime = Time.time + s_fTickTime;
		foreach (int nBuffID in _GetBuffs(false))
		{
			BuffInfo info = Main.dataMgr.buffData.GetBuffInfo(nBuffID);
			foreach (AttributeAddInfo add in info.arrAttribute)
			{
				if (add.eAttrType == AttributeType.HP && htBuff.Contains(nBuffID))
				{
					actor.attrCtrl.ChangeAttribute(AttributeType.HP, add.nAttrValue, true);
				}
			}
		}
	}

	ArrayList _GetBuffs(bool i_bOnlyTimed)
	{
		ArrayList arr = new ArrayList();
		foreach (DictionaryEntry de in htBuff)
		{
			if (!i_bOnlyTimed || (float)de.Value > 0f)
			{
				arr.Add(de.Key);
			}
		}
		return arr;
	}

	void _Apply(BuffInfo i_info, int i_nSign)
	{
		foreach (AttributeAddInfo add in i_info.arrAttribute)
		{
			if (add.eAttrType != AttributeType.None && add.eAttrType != AttributeType.HP)
			{
				actor.attrCtrl.ChangeAttribute(add.eAttrType, add.nAttrValue * i_nSign, false);
			}
		}
	}
}
