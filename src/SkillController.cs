using UnityEngine;
using System.Collections;

/// <summary>
/// 技能控制: the martial arts (WuGong), moves and inner powers (NeiGong) an actor knows, first from
/// its FightingNPC row. A WuGong teaches its moves at once, except those of the Realization table,
/// which are realised later with skill points and a LingWu item. The current NeiGong's buffs are on.
/// </summary>
public class SkillController
{
	//highest level a move can be raised to
	public static int s_nMaxSkillLevel = 10;

	Actor actor = null;
	//learned WuGong ids, in learning order
	ArrayList arrWuGong = new ArrayList();
	//skill id -> SkillStatus; arrSkill keeps the learning order
	Hashtable htSkill = new Hashtable();
	ArrayList arrSkill = new ArrayList();
	ArrayList arrNeiGong = new ArrayList();
	NeiGong curNeiGong = null;

	public SkillController(Actor i_actor)
	{
		actor = i_actor;
		FightNPCInfo info = Main.dataMgr.fightNpcData.GetFightNPCInfo(actor.GetID());
		if (info == null)
		{
			return;
		}
		foreach (int nID in info.arrSkillID)
		{
			LearnSkill(nID, 1);
		}
		foreach (int nID in info.arrNeiGongID)
		{
			LearnNeiGong(nID);
		}
	}

	// A learned move or WuGong (task conditions ask by either id).
	public bool IsSkillLearned(int i_nID)
	{
		return htSkill.Contains(i_nID) || arrWuGong.Contains(i_nID);
	}

	public SkillStatus GetSkillStatus(int i_nSkillID)
	{
		return (SkillStatus)htSkill[i_nSkillID];
	}

	// SkillStatus list in learning order.
	public ArrayList GetSkillList()
	{
		return arrSkill;
	}

	// WuGongInfo list in learning order.
	public ArrayList GetWuGongList()
	{
		ArrayList arr = new ArrayList();
		foreach (int nID in arrWuGong)
		{
			arr.Add(Main.dataMgr.wuGongData.GetWuGongInfo(nID));
		}
		return arr;
	}

	// Learns the move, or sets its level when known; null for an unknown id.
	public SkillStatus LearnSkill(int i_nSkillID, int i_nLevel)
	{
		FightSkillInfo info = Main.dataMgr.skillData.GetSkillInfo(i_nSkillID);
		if (info == null)
		{
			Debug.LogError("No skill " + i_nSkillID);
			return null;
		}
		int nLevel = Mathf.Clamp(i_nLevel, 1, s_nMaxSkillLevel);
		SkillStatus status = GetSkillStatus(i_nSkillID);
		if (status != null)
		{
			status.nLevel = nLevel;
		}
		else
		{
			status = new SkillStatus(info, nLevel);
			htSkill[i_nSkillID] = status;
			arrSkill.Add(status);
		}
		Main.bUpdateUI = true;
		return status;
	}

	// A book teaches one WuGong or one NeiGong; false when unknown, already known or not for this actor.
	public bool UseSkillBook(int i_nWuGongID, int i_nNeiGongID)
	{
		if (i_nWuGongID != 0)
		{
			return LearnWuGong(i_nWuGongID);
		}
		if (i_nNeiGongID != 0)
		{
			return LearnNeiGong(i_nNeiGongID) != null;
		}
		return false;
	}

	public bool LearnWuGong(int i_nWuGongID)
	{
		WuGongInfo info = Main.dataMgr.wuGongData.GetWuGongInfo(i_nWuGongID);
		if (info == null || arrWuGong.Contains(i_nWuGongID) || (info.nActorID != 0 && info.nActorID != actor.GetID()))
		{
			return false;
		}
		arrWuGong.Add(i_nWuGongID);
		foreach (int nSkillID in info.arrSkillID)
		{
			if (_GetRealizationRow(nSkillID) == null && !htSkill.Contains(nSkillID))
			{
				LearnSkill(nSkillID, 1);
			}
		}
		Main.bUpdateUI = true;
		return true;
	}

	// The new NeiGong; null when unknown or known. The first one becomes the current one.
	public NeiGong LearnNeiGong(int i_nNeiGongID)
	{
		NeiGongInfo info = Main.dataMgr.neiGongData.GetNeiGongInfo(i_nNeiGongID);
		if (info == null || GetNeiGongByID(i_nNeiGongID) != null)
		{
			return null;
		}
		NeiGong ng = new NeiGong(info);
		arrNeiGong.Add(ng);
		if (curNeiGong == null)
		{
			SetCurNeiGong(i_nNeiGongID);
		}
		Main.bUpdateUI = true;
		return ng;
	}

	public ArrayList GetNeiGong()
	{
		return arrNeiGong;
	}

	public NeiGong GetCurNeiGong()
	{
		return curNeiGong;
	}

	public NeiGong GetNeiGongByID(int i_nNeiGongID)
	{
		foreach (NeiGong ng in arrNeiGong)
		{
			if (ng.neiGongInfo.nID == i_nNeiGongID)
			{
				return ng;
			}
		}
		return null;
	}

	// Switches the running NeiGong: the old one's buffs go, the new one's come; false when not learned.
	public bool SetCurNeiGong(int i_nNeiGongID)
	{
		NeiGong ng = GetNeiGongByID(i_nNeiGongID);
		if (ng == null)
		{
			return false;
		}
		if (ng == curNeiGong)
		{
			return true;
		}
		if (curNeiGong != null)
		{
			foreach (int nBuffID in curNeiGong.neiGongInfo.buffList)
			{
				actor.buffCtrl.RemoveBuff(nBuffID, true);
			}
		}
		curNeiGong = ng;
		foreach (int nBuffID in ng.neiGongInfo.buffList)
		{
			actor.buffCtrl.AddBuff(nBuffID, actor, 100, true);
		}
		Main.bUpdateUI = true;
		return true;
	}

	// What it has learned into the save: moves with levels, WuGong, NeiGong and the running one.
	public void CreateArchive(PartyArchive i_archive)
	{
		i_archive.arrSkillID.Clear();
		i_archive.arrSkillLevel.Clear();
		i_archive.arrActiveSkillID.Clear();
		foreach (SkillStatus status in arrSkill)
		{
			i_archive.arrSkillID.Add(status.fightSkillInfo.nID);
			i_archive.arrSkillLevel.Add(status.nLevel);
			if (status.bActive)
			{
				i_archive.arrActiveSkillID.Add(status.fightSkillInfo.nID);
			}
		}
		i_archive.arrWuGongID.Clear();
		foreach (int nID in arrWuGong)
		{
			i_archive.arrWuGongID.Add(nID);
		}
		i_archive.arrNeiGongID.Clear();
		foreach (NeiGong ng in arrNeiGong)
		{
			i_archive.arrNeiGongID.Add(ng.neiGongInfo.nID);
		}
		i_archive.nCurNeiGongID = curNeiGong != null ? curNeiGong.neiGongInfo.nID : 0;
	}

	// Learns what the save holds on top of the table's defaults (the moves first, so their order stays).
	public void LoadArchive(PartyArchive i_archive)
	{
		for (int i = 0; i < i_archive.arrSkillID.Count; ++i)
		{
			SkillStatus status = LearnSkill(i_archive.arrSkillID[i], i_archive.arrSkillLevel[i]);
			if (status != null)
			{
				status.bActive = i_archive.arrActiveSkillID.Contains(status.fightSkillInfo.nID);
			}
		}
		foreach (int nID in i_archive.arrWuGongID)
		{
			LearnWuGong(nID);
		}
		foreach (int nID in i_archive.arrNeiGongID)
		{
			LearnNeiGong(nID);
		}
		SetCurNeiGong(i_archive.nCurNeiGongID);
	}

	// The Realization row of a move this actor may realise now (a move of a learned WuGong); else null.
	public RealizationInfo GetRealization(int i_nSkillID)
	{
		foreach (int nID in arrWuGong)
		{
			WuGongInfo info = Main.dataMgr.wuGongData.GetWuGongInfo(nID);
			if (System.Array.IndexOf(info.arrSkillID, i_nSkillID) >= 0)
			{
				return _GetRealizationRow(i_nSkillID);
			}
		}
		return null;
	}

	/// <summary>
	/// Realises a move with a LingWu item: learns it, or raises a known one a level. Costs the item
	/// and the row's skill points of the hero (the points are the party's, shown on the hero).
	/// </summary>
	public bool RealizeSkill(int i_nSkillID, int i_nItemID)
	{
		RealizationInfo row = GetRealization(i_nSkillID);
		Item item = Main.itemMgr.GetItem(i_nItemID);
		Actor major = Main.actorMgr.GetMajor();
		if (row == null || item == null || item.itemInfo == null || item.itemInfo.eType != ItemType.RealizeSkill || major == null)
		{
			return false;
		}
		SkillStatus status = GetSkillStatus(i_nSkillID);
		if (status != null && status.nLevel >= s_nMaxSkillLevel)
		{
			return false;
		}
		if (major.attrCtrl.GetAttribute(AttributeType.SkillPoint) < row.nSkillPoint)
		{
			return false;
		}
		major.attrCtrl.ChangeAttribute(AttributeType.SkillPoint, -row.nSkillPoint, true);
		Main.itemMgr.DropItem(i_nItemID, 1);
		LearnSkill(i_nSkillID, status == null ? 1 : status.nLevel + 1);
		return true;
	}

	RealizationInfo _GetRealizationRow(int i_nSkillID)
	{
		if (Main.dataMgr.realizationData == null)
		{
			return null;
		}
		foreach (RealizationInfo info in Main.dataMgr.realizationData.allRealizationInfo)
		{
			if (info.nSkillID == i_nSkillID)
			{
				return info;
			}
		}
		return null;
	}
}
