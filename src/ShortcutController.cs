using UnityEngine;
using System.Collections;

/// <summary>
/// 快捷栏控制: the actor's shortcut bar, one ShortcutItem per slot, used by click, by the number
/// keys 1..9, 0 and by the right button (one bound move). The learned moves start on the bar.
/// A passive move on the bar is switched on and off by using it.
/// </summary>
public class ShortcutController
{
	//slots of the bar (the HUD has as many)
	public static int s_nShortcutNum = 10;
	static KeyCode[] s_arrHotKey = { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5,
		KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9, KeyCode.Alpha0 };

	Actor actor = null;
	ShortcutItem[] arrShortcut = null;

	public ShortcutController(Actor i_actor)
	{
		actor = i_actor;
		arrShortcut = new ShortcutItem[s_nShortcutNum];
		for (int i = 0; i < s_nShortcutNum; ++i)
		{
			arrShortcut[i] = new ShortcutItem();
		}
		int nIndex = 0;
		foreach (SkillStatus status in actor.skillCtrl.GetSkillList())
		{
			if (nIndex < s_nShortcutNum)
			{
				_SetSkill(nIndex++, status);
			}
		}
	}

	public ShortcutItem[] GetShortcutList()
	{
		return arrShortcut;
	}

	// Puts the bag item on the slot; it leaves any other slot it was on.
	public void AddItemShortcut(int i_nItemID, int i_nIndex)
	{
		Item item = Main.itemMgr.GetItem(i_nItemID);
		if (!_IsIndex(i_nIndex) || item == null)
		{
			return;
		}
		RemoveItemShortcut(i_nItemID);
		ShortcutItem si = arrShortcut[i_nIndex];
		si.Clear();
		si.bUsed = true;
		si.eType = ShortcutType.Item;
		si.item = item;
		Main.bUpdateUI = true;
	}

	// Puts a learned move on the slot; it leaves any other slot it was on.
	public void AddSkillShortcut(int i_nSkillID, int i_nIndex)
	{
		SkillStatus status = actor.skillCtrl.GetSkillStatus(i_nSkillID);
		if (!_IsIndex(i_nIndex) || status == null)
		{
			return;
		}
		for (int i = 0; i < arrShortcut.Length; ++i)
		{
			if (arrShortcut[i].bUsed && arrShortcut[i].skillStatus == status)
			{
				arrShortcut[i].Clear();
			}
		}
		_SetSkill(i_nIndex, status);
		Main.bUpdateUI = true;
	}

	public void RemoveShortcut(int i_nIndex)
	{
		if (_IsIndex(i_nIndex))
		{
			arrShortcut[i_nIndex].Clear();
			Main.bUpdateUI = true;
		}
	}

	// The bag stack is used up: its slots empty.
	public void RemoveItemShortcut(int i_nItemID)
	{
		foreach (ShortcutItem si in arrShortcut)
		{
			if (si.bUsed && si.eType == ShortcutType.Item && si.item.nID == i_nItemID)
			{
				si.Clear();
				Main.bUpdateUI = true;
			}
		}
	}

	// Binds the slot's move to the right button (only one is bound), or unbinds it.
	public void SetRightButtonShortcut(int i_nIndex, bool i_bSet)
	{
		if (!_IsIndex(i_nIndex))
		{
			return;
		}
		if (i_bSet)
		{
			ShortcutItem si = arrShortcut[i_nIndex];
			if (!si.bUsed || si.eType != ShortcutType.Skill)
			{
				return;
			}
			foreach (ShortcutItem other in arrShortcut)
			{
				other.bSetRightClick = false;
			}
		}
		arrShortcut[i_nIndex].bSetRightClick = i_bSet;
	}

	// Whether the slot's move or item can be used now.
	public bool CanUseShortcutItem(int i_nIndex)
	{
		if (!_IsIndex(i_nIndex) || !arrShortcut[i_nIndex].bUsed)
		{
			return false;
		}
		ShortcutItem si = arrShortcut[i_nIndex];
		if (si.eType == ShortcutType.Item)
		{
			return Main.itemMgr.CanUseItem(actor, si.item.nID);
		}
		return actor.fighter.CanUseSkill(si.skillStatus.fightSkillInfo.nID);
	}

	/// <summary>
	/// Uses the slot: an item on this actor, an active move at the selected actor, a passive move
	/// switched on or off. False when nothing was used.
	/// </summary>
	public bool UseShortcutItem(int i_nIndex)
	{
		if (!_IsIndex(i_nIndex) || !arrShortcut[i_nIndex].bUsed)
		{
			return false;
		}
		ShortcutItem si = arrShortcut[i_nIndex];
		if (si.eType == ShortcutType.Item)
		{
			if (si.item.nNum <= 0 || !Main.itemMgr.HaveItem(si.item.nID, 1))
			{
				return false;
			}
			return Main.itemMgr.UseItem(actor, si.item.nID);
		}
		SkillStatus status = si.skillStatus;
		if (status.fightSkillInfo.eType == SkillType.Passive)
		{
			if (!status.bActive && !CanUseShortcutItem(i_nIndex))
			{
				return false;
			}
			status.bActive = !status.bActive;
			Main.bUpdateUI = true;
			return true;
		}
		return actor.fighter.UseSkill(status.fightSkillInfo.nID, Main.actorMgr.GetCurSelectedActor(), false);
	}

	// Number keys; true when one was used.
	public bool Update()
	{
		bool bUsed = false;
		for (int i = 0; i < s_arrHotKey.Length && i < arrShortcut.Length; ++i)
		{
			if (Input.GetKeyDown(s_arrHotKey[i]) && UseShortcutItem(i))
			{
				bUsed = true;
				ShortcutItem si = arrShortcut[i];
				if (si.bUsed && si.eType == ShortcutType.Item && FightUIInterface.uiInterface != null)
				{
					FightUIInterface.UpdataPlayMsg(UIUpdateDataType.SkillCDTime, si.item.nID);
				}
			}
		}
		return bUsed;
	}

	// Right click on the ground: the bound move.
	public void RightClickUseSkill()
	{
		for (int i = 0; i < arrShortcut.Length; ++i)
		{
			if (arrShortcut[i].bUsed && arrShortcut[i].bSetRightClick)
			{
				UseShortcutItem(i);
				return;
			}
		}
	}

	// The bar into the save: each slot's move or item id.
	public void CreateArchive(PartyArchive i_archive)
	{
		i_archive.arrShortcutType.Clear();
		i_archive.arrShortcutID.Clear();
		i_archive.nRightClickIndex = -1;
		for (int i = 0; i < arrShortcut.Length; ++i)
		{
			ShortcutItem si = arrShortcut[i];
			i_archive.arrShortcutType.Add(si.eType);
			i_archive.arrShortcutID.Add(!si.bUsed ? 0 : si.eType == ShortcutType.Item ? si.item.nID : si.skillStatus.fightSkillInfo.nID);
			if (si.bUsed && si.bSetRightClick)
			{
				i_archive.nRightClickIndex = i;
			}
		}
	}

	// The bar as saved; the bag and the moves must be back first.
	public void LoadArchive(PartyArchive i_archive)
	{
		foreach (ShortcutItem si in arrShortcut)
		{
			si.Clear();
		}
		for (int i = 0; i < i_archive.arrShortcutID.Count; ++i)
		{
			if (i_archive.arrShortcutType[i] == ShortcutType.Item)
			{
				AddItemShortcut(i_archive.arrShortcutID[i], i);
			}
			else
			{
				AddSkillShortcut(i_archive.arrShortcutID[i], i);
			}
		}
		SetRightButtonShortcut(i_archive.nRightClickIndex, true);
	}

	bool _IsIndex(int i_nIndex)
	{
		return i_nIndex >= 0 && i_nIndex < arrShortcut.Length;
	}

	void _SetSkill(int i_nIndex, SkillStatus i_status)
	{
		ShortcutItem si = arrShortcut[i_nIndex];
		si.Clear();
		si.bUsed = true;
		si.eType = ShortcutType.Skill;
		si.skillStatus = i_status;
	}
}
