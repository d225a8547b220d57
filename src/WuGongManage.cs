using UnityEngine;
using System.Collections;

/// <summary>
/// 武功列表 on "WuGongAnchor/WuGongUI/WuGongGrid": the moves of the hero chosen in the head list
/// (UIRoleHeadList.currHeroID), learned ones first, then the moves of his martial arts still to
/// learn. Slots are children "SkillItem"+n. A learned move can be dragged to the bar; a click shows
/// the move in NewZhaoShiUI; a click on a move that can be realised asks to spend a LingWu item
/// (LingWuSureWindow, buttons "LingWuSureUI/SureButton" and "CancelButton" of the window).
/// </summary>
public class WuGongManage : MonoBehaviour
{
	private WuGongWindows wuGongWnd;
	private NewPlaySkillWindow playSkillWnd;
	//slot key -> OneItemDragEvent
	private Hashtable slotList = new Hashtable();
	//move shown last, shown again by Display(true)
	private int saveSkillID = 0;
	//move waiting for the LingWu confirm
	private int realizeSkillID = 0;

	public void InitAwake(WuGongWindows wnd)
	{
		wuGongWnd = wnd;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			int id = int.Parse(child.name.Substring(9, child.name.Length - 9));
			OneItemDragEvent drag = child.GetComponent<OneItemDragEvent>();
			drag.InitAwake(null);
			drag.isPublicDrag = false;
			GameUIItemDate ui = drag.GetItemData();
			ui.eventObj = gameObject;
			ui.onClickName = "OnClickSkill";
			ui.onHoverTrueEvent = "OnHoverSkill";
			ui.onHoverFalseEvent = "OnHoverOutSkill";
			slotList.Add(id, drag);
		}
		Transform play = wnd.transform.Find("WuGongAnchor/NewZhaoShiUI");
		if (play != null)
		{
			playSkillWnd = play.GetComponent<NewPlaySkillWindow>();
			playSkillWnd.InitAwake();
			playSkillWnd.Close();
		}
		Transform sure = wnd.transform.Find("LingWuSureUI/SureButton");
		if (sure != null)
		{
			UIEventListener.Get(sure.gameObject).onClick += OnSureRealize;
		}
		Transform cancel = wnd.transform.Find("LingWuSureUI/CancelButton");
		if (cancel != null)
		{
			UIEventListener.Get(cancel.gameObject).onClick += OnCancelRealize;
		}
		ClearSkillData();
	}

	public void Display(bool restoreSaved)
	{
		ClearSkillData();
		Actor hero = GetHero();
		if (hero == null)
		{
			return;
		}
		ArrayList arrID = new ArrayList();
		foreach (SkillStatus status in hero.skillCtrl.GetSkillList())
		{
			arrID.Add(status.fightSkillInfo.nID);
		}
		foreach (WuGongInfo info in hero.skillCtrl.GetWuGongList())
		{
			foreach (int nSkillID in info.arrSkillID)
			{
				if (!arrID.Contains(nSkillID))
				{
					arrID.Add(nSkillID);
				}
			}
		}
		for (int i = 0; i < arrID.Count && i < slotList.Count; i++)
		{
			_SetSlot((OneItemDragEvent)slotList[i], hero, (int)arrID[i]);
		}
		if (restoreSaved && saveSkillID != 0 && arrID.Contains(saveSkillID))
		{
			ShowSkill(saveSkillID);
		}
		else
		{
			saveSkillID = 0;
		}
	}

	// Empties the slots and stops the move's movie; the saved move stays.
	public void ClearSkillData()
	{
		foreach (OneItemDragEvent drag in slotList.Values)
		{
			GameUIItemDate ui = drag.GetItemData();
			ui.itemID = 0;
			ui.isHaveItem = false;
			ui.iconSp.enabled = false;
			drag.isCanDrag = false;
		}
		if (playSkillWnd != null)
		{
			playSkillWnd.StopAndHideMovie();
		}
	}

	// The party member shown; the hero when none is chosen.
	public Actor GetHero()
	{
		foreach (Actor actor in Main.actorMgr.GetMajorMinorActors())
		{
			if (actor.GetID() == UIRoleHeadList.currHeroID)
			{
				return actor;
			}
		}
		return Main.actorMgr.GetMajor();
	}

	/// <summary>
	/// The move in NewZhaoShiUI: icon, tip, state (learned with its level, can be realised, or
	/// cannot be learned) and the movie of its martial art.
	/// </summary>
	public SkillUIData ShowSkill(int i_nSkillID)
	{
		Actor hero = GetHero();
		FightSkillInfo info = Main.dataMgr.skillData.GetSkillInfo(i_nSkillID);
		if (hero == null || info == null)
		{
			return null;
		}
		saveSkillID = i_nSkillID;
		SkillUIData data = new SkillUIData();
		data.zsIcon = info.szIcon;
		data.zsTip = info.szName + "\n" + info.szTips;
		SkillStatus status = hero.skillCtrl.GetSkillStatus(i_nSkillID);
		if (status != null)
		{
			data.zsState = Localization.Localize("NewZhaoShiUI-YiXue") + status.nLevel;
		}
		else if (hero.skillCtrl.GetRealization(i_nSkillID) != null)
		{
			data.zsState = Localization.Localize("NewZhaoShiUI-KeLingWu");
		}
		else
		{
			data.zsState = Localization.Localize("NewZhaoShiUI-BuNengXue");
		}
		if (playSkillWnd != null)
		{
			playSkillWnd.Display(data, _GetWuGongID(hero, i_nSkillID));
		}
		return data;
	}

	/// <summary>
	/// Opens the LingWu confirm for a move that can be realised, with the first LingWu item of the
	/// bag; false (and a prompt) when there is none.
	/// </summary>
	public bool AskRealize(int i_nSkillID)
	{
		Actor hero = GetHero();
		if (hero == null || hero.skillCtrl.GetRealization(i_nSkillID) == null)
		{
			return false;
		}
		Item lingWu = null;
		foreach (Item item in Main.itemMgr.GetAllItems().Values)
		{
			if (item.itemInfo != null && item.itemInfo.eType == ItemType.RealizeSkill && item.nNum > 0)
			{
				lingWu = item;
				break;
			}
		}
		if (lingWu == null)
		{
			FightUIInterface.ShowPromptText(Localization.Localize("WuGongWindow-NoLingWuItem"), (int)ColorStyle.Red);
			return false;
		}
		realizeSkillID = i_nSkillID;
		LingWuSureWindow.itemID = lingWu.nID;
		LingWuSureWindow.OpenSkillPopWnd(lingWu.itemInfo.szIcon, Main.dataMgr.skillData.GetSkillInfo(i_nSkillID).szIcon);
		return true;
	}

	// Confirmed: the item and the points are spent and the move learned or raised.
	public void OnSureRealize(GameObject go)
	{
		Actor hero = GetHero();
		LingWuSureWindow.CloseSkillPopWnd();
		if (hero == null || realizeSkillID == 0)
		{
			return;
		}
		if (!hero.skillCtrl.RealizeSkill(realizeSkillID, LingWuSureWindow.itemID))
		{
			FightUIInterface.ShowPromptText(Localization.Localize("WuGongWindow-LingWuFail"), (int)ColorStyle.Red);
		}
		realizeSkillID = 0;
		Display(true);
		wuGongWnd.FlushSkillPoint();
	}

	public void OnCancelRealize(GameObject go)
	{
		realizeSkillID = 0;
		LingWuSureWindow.CloseSkillPopWnd();
	}

	private void OnClickSkill(OneItemDragEvent drag)
	{
		int nSkillID = drag.GetItemData().itemID;
		if (nSkillID == 0)
		{
			return;
		}
		ShowSkill(nSkillID);
		Actor hero = GetHero();
		SkillStatus status = hero.skillCtrl.GetSkillStatus(nSkillID);
		if (hero.skillCtrl.GetRealization(nSkillID) != null && (status == null || status.nLevel < SkillController.s_nMaxSkillLevel))
		{
			AskRealize(nSkillID);
		}
	}

	private void OnHoverSkill(OneItemDragEvent drag)
	{
		WuGongTipManage.OnHoverShowTip(true, drag.GetItemData());
	}

	private void OnHoverOutSkill(OneItemDragEvent drag)
	{
		WuGongTipManage.OnHoverShowTip(false, null);
	}

	// A move slot: a learned move can be dragged to the bar; one still to learn shows greyed.
	void _SetSlot(OneItemDragEvent drag, Actor hero, int i_nSkillID)
	{
		FightSkillInfo info = Main.dataMgr.skillData.GetSkillInfo(i_nSkillID);
		if (info == null)
		{
			return;
		}
		SkillStatus status = hero.skillCtrl.GetSkillStatus(i_nSkillID);
		GameUIItemDate ui = drag.GetItemData();
		ui.itemID = info.nID;
		ui.itemName = info.szName;
		ui.itemIcon = info.szIcon;
		ui.itemMsg = info.szTips;
		ui.itemType = "skill";
		ui.isItem = false;
		ui.isHaveItem = true;
		ui.skillType = info.eType;
		ui.isActiveSkill = status != null && status.bActive;
		ui.tipCDTime = info.fCDTime;
		ui.lossMP = info.nCostMP;
		ui.attMaxDistance = info.fCastDistance;
		ui.isChooseTarget = info.bSelectTarget;
		ui.ngType = info.eNeiGongType;
		ui.iconSp.spriteName = info.szIcon;
		ui.iconSp.enabled = true;
		ui.iconSp.color = status != null ? Color.white : Color.gray;
		drag.isCanDrag = status != null && hero == Main.actorMgr.GetCurControlActor();
	}

	int _GetWuGongID(Actor hero, int i_nSkillID)
	{
		foreach (WuGongInfo info in hero.skillCtrl.GetWuGongList())
		{
			if (System.Array.IndexOf(info.arrSkillID, i_nSkillID) >= 0)
			{
				return info.nID;
			}
		}
		return -1;
	}
}
