/*
 * Drives the main player HUD: health, mana and experience display, buffs, the NeiGong icon and a
 * bar of skill and item shortcut slots. InitAwake must run first, since it finds the child objects
 * by name, keys each slot's components by an id parsed from the slot name, and points each slot's
 * events back at this component by method name. Slot events (accept, discard, click) change the
 * shortcut data held by Main.actorMgr and then call AddSkillItem, which redraws every slot from
 * that data. Display refreshes the bars, labels, buffs and NeiGong icon from the current major
 * role status.
 */
using UnityEngine;
using System.Collections;

public class UIMajorInfo : MonoBehaviour 
{
	private UILabel PlayName;				//角色名称
	private UISprite PlayHead;			//角色头像	
	/// <summary>
	/// Data of slots that held a skill or item at the last AddSkillItem rebuild;
	/// SetCurrentSkillMask searches it by item id.
	/// </summary>
	private ArrayList itemDataList = new ArrayList();						//角色技能列表
	/// <summary>
	/// Transforms of every slot the last AddSkillItem visited, empty ones included; CheckItemEffect
	/// scans it.
	/// </summary>
	private ArrayList effectMoveList = new ArrayList();
	/// <summary>
	/// These three tables share keys: the slot id parsed from each slot's name in InitAwake.
	/// AddSkillItem looks them up by shortcut index, so slot ids must run 0, 1, 2... and cover
	/// every shortcut entry.
	/// </summary>
	private Hashtable imgNumUIList = new Hashtable();
	private Hashtable itemConList = new Hashtable();
	private Hashtable itemDragList = new Hashtable();
	/// <summary>
	/// Preset bar positions for SetDaoJuLanPosition: index 0 for "main", 1 for "wugong", 2 for
	/// "bag".
	/// </summary>
	private Vector3[] itemKJLPosList = new Vector3[]{
		new Vector3(314f,49,0),
		new Vector3(-100,230,0),
		new Vector3(-200,35,0)
	};
	private CustomXueTiaoManage RedXT, BlueXT, SkillXT;	//中间的大红血与大蓝血
	private UIBuffManage buffManage;
	/// <summary>
	/// Set by OnUpHomeItem so that the next OnClickItemFun call is swallowed, which also clears it.
	/// </summary>
	private bool isUpHome = false;
	private Transform neigongTrans;
	private UINeiGongMessage ngMsgObj;
	private UISprite playerExp;
	private UILabel levelLa;
	private UILabel redLa;
	private UILabel yellowLa;
	[HideInInspector]
	public GameObject mainBtnObj;
	/// <summary>
	/// Slot currently bound to the right button; its currPos holds the slot index, so a new binding
	/// can release the old one first.
	/// </summary>
	private OneDaoJuLanData lockSkillObj;
	private Transform itemContainer;
	/// <summary>
	/// NeiGong id last drawn; Display redraws the icon only when the current id differs from it,
	/// and it starts at 0.
	/// </summary>
	private int saveNeiGongID;


	/// <summary>
	/// Walks every descendant once and picks out parts by object name; each child of
	/// "ItemContainer" becomes a shortcut slot. Must run before Display or any slot event, since
	/// they use the tables and fields filled here.
	/// </summary>
	public void InitAwake()
	{
		Transform[] list = this.transform.GetComponentsInChildren<Transform>();
		ngMsgObj = new UINeiGongMessage();
		foreach (Transform trans in list) {
			if (trans.name == "ItemContainer") {
				for (int i = 0; i < trans.childCount; i++) {
					Transform child = trans.GetChild(i);
					// Slot id is the name text from position 15 on, so a name whose part after its
					// first 15 characters is 3 gets id 3; OnAcceptUpItem and OnClickItemFun
					// recover the index with the same parse.
					int id = int.Parse(child.name.Substring(15,child.name.Length-15));
					ImageNumberSet imgNum = child.Find("ItemNumberGrid").GetComponent<ImageNumberSet>();	
					imgNum.InitAwake(false);
					imgNumUIList.Add(id,imgNum);
					itemConList.Add(id,child);
					OneItemDragEvent oneItemDrag = child.GetComponent<OneItemDragEvent>();
					oneItemDrag.InitAwake(null);
					itemDragList.Add(id,oneItemDrag);
					// The slot's data object is pointed back at this component so its events reach
					// the handler methods below; kjlPos records the slot's own index.
					GameUIItemDate ui = oneItemDrag.GetItemData();
					this.SetUIObjectEvent(ui);
					ui.kjlPos = id;
					OneDaoJuLanData slot = child.GetComponent<OneDaoJuLanData>();
					slot.InitAwake();
					slot.InitItemData();
					UIButtonTween but = child.GetComponent<UIButtonTween>();
					// The button tween stays off until AddSkillItem finds contents for the slot.
					but.enabled = false;
				}
			
				itemContainer = trans;
			}
			else if (trans.name == "BuffGrid") {
				buffManage = trans.GetComponent<UIBuffManage>();
				buffManage.InitAwake();
			}
			else if (trans.name == "PlayerBuleSlider") {
				BlueXT = trans.GetComponent<CustomXueTiaoManage>();
			}
			else if (trans.name == "PlayerRedSlider") {
				RedXT = trans.GetComponent<CustomXueTiaoManage>();
			}
			else if (trans.name == "PlayerSkillSlider") {
				SkillXT = trans.GetComponent<CustomXueTiaoManage>();
			}
			else if (trans.name == "HeroHeadSprite") {
				PlayHead = trans.GetComponent<UISprite>();
			}
			else if (trans.name == "NeiGongUI") {
				neigongTrans  = trans;
				UIEventListener li = UIEventListener.Get(neigongTrans.gameObject);
				li.onClick += OnClickOpenNeiGongWnd;
				li.onHover += OnHoverNeiGong;
			}
			else if (trans.name == "UIBtn") {
				mainBtnObj = trans.gameObject;
			}
			else if (trans.name == "LevelLabel") {
				levelLa = trans.GetComponent<UILabel>();
			}
			else if (trans.name == "PlayerEXP") {
				playerExp = trans.GetComponent<UISprite>();
			}
			else if (trans.name == "RedLabel") {
				redLa = trans.GetComponent<UILabel>();
			}
			else if (trans.name == "YellowLabel") {
				yellowLa = trans.GetComponent<UILabel>();
			}
		}
		// Labels start blank; Display fills them only while HP or MP is below its cap.
		yellowLa.text = string.Empty;
		redLa.text = string.Empty;
		//初始化道具栏主按钮道具列表
		this.SetDaoJuLanVisible(false);
	}

	private void OnClickOpenNeiGongWnd(GameObject go)
	{
		// The hover tip is hidden before the window opens.
		NeiGongTipManage.OnHoverShowTip(false,null);
		FightUIInterface.OpenNeiGongWindows();
	}
	
	private void OnHoverNeiGong(GameObject go, bool state)
	{
		NeiGongTipManage.OnHoverShowTip(state,ngMsgObj);
	}

	/// <summary>
	/// 注册这个item 的所有事件
	/// </summary>
	/// <param name="ui"></param>
	private void SetUIObjectEvent(GameUIItemDate ui)
	{
		// Each string names a handler method on this component and eventObj says which object
		// receives them, so renaming a handler means changing its string too.
		ui.eventObj = this.gameObject;
		ui.onClickName = "OnClickItemFun";					//点击
		ui.itemDiscardEvent = "OnDiscardItem";				//丢弃
		ui.itemAcceptUpEvent = "OnAcceptUpItem";			//OnRight
		ui.itemUpHomeEvent = "OnUpHomeItem";				//回归
		ui.onPressFalseClickName = "OnDragUpItemEvent";			//pressfalse
		ui.itemDragHaveItemEvent = "OnDragItemEvent";
	}

	private void OnDragItemEvent(OneItemDragEvent itemDrag)
	{
		this.SetDaoJuLanVisible(true);
	}

	private void OnDragUpItemEvent(OneItemDragEvent itemDrag)
	{
		this.SetDaoJuLanVisible(false);
	}

	public void SetDaoJuLanVisible(bool flag)
	{

	}

	/// <summary>
	/// Moves the bar for the named window by switching its parent's anchor side and setting one
	/// preset position; any other name leaves it where it is.
	/// </summary>
	public void SetDaoJuLanPosition(string windowName)
	{
		switch(windowName) {
		case "wugong":
			itemContainer.parent.GetComponent<UIAnchor>().side = UIAnchor.Side.Center;
			itemContainer.transform.localPosition = itemKJLPosList[1];
			break;
		case "bag":
			itemContainer.parent.GetComponent<UIAnchor>().side = UIAnchor.Side.Bottom;
			itemContainer.transform.localPosition = itemKJLPosList[2];
			break;
		case "main":
			itemContainer.parent.GetComponent<UIAnchor>().side = UIAnchor.Side.BottomLeft;
			itemContainer.transform.localPosition = itemKJLPosList[0];
			break;
		}
	}

	/// <summary>
	/// dragObj is the slot dropped onto, and ItemDate, the data of its oldItemDragObj, is what gets
	/// placed at the target index; the bar is rebuilt from actor data at the end.
	/// </summary>
	public void OnAcceptUpItem(OneItemDragEvent dragObj)
	{
		GameUIItemDate ItemDate = dragObj.GetItemData().oldItemDragObj.GetItemData();
		int index = int.Parse(dragObj.name.Substring(15,dragObj.name.Length - 15));
		// Both ends on the bar means a move between slots: the cooldown tween value is carried
		// over, a lock on the source is released, and the source shortcut is removed before the
		// new one is added.
		if(dragObj.GetItemData().oldItemDragObj.isKJL && dragObj.isKJL) {
			OneDaoJuLanData oldScript = dragObj.GetItemData().oldItemDragObj.transform.GetComponent<OneDaoJuLanData>();
			OneDaoJuLanData newscript = dragObj.GetComponent<OneDaoJuLanData>();
			newscript.currTweenValue = oldScript.currTweenValue;
            // dragObj's data still shows the target's previous contents here, since the rebuild
            // comes last; a passive skill other than the arriving one has its effect switched off.
            if(dragObj.GetItemData().skillType == SkillType.Passive
				&& dragObj.GetItemData().itemID != ItemDate.itemID) {
				newscript.SetEffectActive(false);
			}
			if(dragObj.GetItemData().oldItemDragObj.GetItemData().isLockSkill) {
				Main.actorMgr.SetRightButtonShortcut(dragObj.GetItemData().oldItemDragObj.GetItemData().kjlPos,false);
			}
			Main.actorMgr.RemoveShortcut(Main.actorMgr.GetCurControlActor().GetID(),ItemDate.kjlPos);
		}
		if(ItemDate.isItem) {
			Main.actorMgr.AddItemShortcut(Main.actorMgr.GetCurControlActor().GetID(),ItemDate.itemID,index);
		}
		else {
			Main.actorMgr.AddSkillShortcut(Main.actorMgr.GetCurControlActor().GetID(),ItemDate.itemID,index);
			// A passive skill that is not active shows no effect in its new slot.
			if(ItemDate.skillType == SkillType.Passive && !ItemDate.isActiveSkill) {
				OneDaoJuLanData newscript = dragObj.transform.GetComponent<OneDaoJuLanData>();
				newscript.SetEffectActive(false);
			}
		}

		// A right-button lock follows the dragged skill to the target slot, and lockSkillObj moves
		// with it.
		if(dragObj.GetItemData().oldItemDragObj.GetItemData().isLockSkill) {
			Main.actorMgr.SetRightButtonShortcut(dragObj.GetItemData().kjlPos,true);
			lockSkillObj = dragObj.transform.GetComponent<OneDaoJuLanData>();
			lockSkillObj.currPos = dragObj.GetItemData().kjlPos;
		}

		this.AddSkillItem();
	}

	public void OnDiscardItem(OneItemDragEvent dragObj)
	{
		// Only bar slots are handled; a locked slot releases the right button and lockSkillObj
		// before its shortcut is removed and the bar rebuilt.
		if(dragObj.isKJL) {
			GameUIItemDate itemData = dragObj.GetItemData();
			if(itemData.isLockSkill) {
				Main.actorMgr.SetRightButtonShortcut(itemData.kjlPos,false);
				lockSkillObj = null;
			}
			Main.actorMgr.RemoveShortcut(Main.actorMgr.GetCurControlActor().GetID(),itemData.kjlPos);
			this.AddSkillItem();
		}

	}

	public void OnClickItemFun(OneItemDragEvent dragObj)
	{
		OneDaoJuLanData script = dragObj.transform.GetComponent<OneDaoJuLanData>();
		// A click right after OnUpHomeItem is ignored once, consuming the flag.
		if(isUpHome) {
			isUpHome = false;
			return;
		}
		int index = int.Parse(dragObj.name.Substring(15,dragObj.name.Length - 15));
		GameUIItemDate itemData = dragObj.GetItemData();
		// buttonIndex -3 ends the click with no action; -2 toggles the right-button lock instead
		// of using the slot.
		if(itemData.buttonIndex == -3) {
			return;
		}
		else if(itemData.buttonIndex == -2) {
			if(!itemData.isLockSkill) {
				// Only one slot holds the lock: the previous holder is released before this slot
				// takes it.
				if(lockSkillObj != null) {
					Main.actorMgr.SetRightButtonShortcut(lockSkillObj.currPos,false);
				}
				lockSkillObj = script;
				lockSkillObj.currPos = index;
				Main.actorMgr.SetRightButtonShortcut(index,true);
			}
			else {
				Main.actorMgr.SetRightButtonShortcut(index,false);
				itemData.isLockSkill = false;
			}

            this.AddSkillItem();

			return;
		}
		// If not already animating, the effect is hidden and the cooldown starts from the click;
		// otherwise the running animation continues toward zero. The shortcut is used either way,
		// then the bag or skill panel is refreshed to match.
		if(!script.isPlaying) {
			if(script.GetEffectObjActive) {
				script.SetEffectActive(false);
			}
			script.OnClickItem(itemData.fCanUseTime);
		}
		else {
			script.MoveToZero(itemData.fCanUseTime);
		}

		Main.actorMgr.UseShortcutItem(index);
		if(itemData.isItem) {
			FightUIInterface.FlushBagItemData();
		}
		else {
			SkillManage.FlushSkillMian(itemData.itemID);
		}
	}
	
	public void FlushItemUIList()
	{
		this.AddSkillItem();	//赋值道具信息到道具栏
	}

	public void OnUpHomeItem(OneItemDragEvent dragObj)
	{
		isUpHome = true;
	}

	// Use this for initialization
	void Start () {

	}
	
	public void Display()
	{
		// Nothing is refreshed while there is no major role status.
		RoleStatus role = Main.actorMgr.GetMajorStatus();
		if (role == null) return;
		this.ChangePlayerMsg("PlayerName", role, 0.7692308f);//设置NamePlay名称
		this.ChangePlayerMsg("PlayerBottomHead", role, 0);//设置HeroHead头像
		// Bar ratios are current over maximum, e.g. 450 of 600 HP gives 0.75; the blue slider
		// ignores its ratio and sizes itself from the status instead.
		this.ChangePlayerMsg("PlayerRedSlider", role, (float)role.nHP/role.nMaxHP);//设置RedSlider中的血——OK
		this.ChangePlayerMsg("PlayerBuleSlider", role, (float)role.nMP/role.nMaxMP);//BlueSlider中的血
		this.ChangePlayerMsg("RedNum", role, role.nHP);
		this.ChangePlayerMsg("BlueNum", role, role.nMP);
		this.ChangePlayerMsg("SkillItems", role, 0);
		buffManage.ShowBuffUIList(role.arrBuff);
		NeiGong ng = Main.actorMgr.GetCurNeiGong(role.nID);
		// The NeiGong effect is rebuilt only when its id changes, not on every call.
		if(ng != null && ng.neiGongInfo != null && saveNeiGongID != ng.neiGongInfo.nID) {
			saveNeiGongID = ng.neiGongInfo.nID;
			this.ShowNeiGongImg(ng);
		}
		levelLa.text = "LV " + role.nLevel.ToString();
		// Experience fill is nExp over nUpgradeExp, e.g. 30 of 120 gives 0.25.
		playerExp.fillAmount = (float)role.nExp/(float)role.nUpgradeExp;
		// Recovery text shows only below the cap, and MP's cap excludes locked MP: max 100 with 20
		// locked shows nothing at 80 MP, but "+" and nMPRecover at 70.
		redLa.text = role.nMaxHP == role.nHP ? string.Empty:"+" + role.nHPRecover;
		yellowLa.text = role.nMaxMP-role.nLockMP == role.nMP ? string.Empty:"+" + role.nMPRecover;
	}

	private void ShowNeiGongImg(NeiGong ngData)
	{
		// The effect object from the last call is destroyed before ShowNeiGongEffect is asked for
		// a new one.
		if(ngMsgObj.neigongEffectObj != null) {
			Destroy(ngMsgObj.neigongEffectObj);
		}
		FightUIInterface.ShowNeiGongEffect(neigongTrans,ngMsgObj,ngData,0.12f);
	}

	/// <summary>
	/// Routes one HUD part by name; changeValue matters only to the red and skill sliders, and
	/// cases holding only a break do nothing.
	/// </summary>
	public void ChangePlayerMsg(string objType, RoleStatus i_rs,float changeValue)
	{
		switch(objType) {
			case "PlayerName":
				break;
			case "PlayerBottomHead":
				PlayHead.MakePixelPerfect();
				break;
			case "PlayerRedSlider":
				RedXT.PlayTween(changeValue,i_rs);
				break;
			case "PlayerBuleSlider":
				BlueXT.SetBGSpriteLong(i_rs,false);
				break;
			case "PlayerSkillSlider":
				SkillXT.PlayTween(changeValue,null);
				break;
			case "RedNum":
				break;
			case "BlueNum":
				break;
			case "SkillItems":
				this.AddSkillItem();	//赋值道具信息到道具栏
				break;
		}
	}
	
	private void ClearItemCon()
	{
		for(int i = 0; i < itemConList.Count; i++) {			
		}
	}

	/// <summary>
	/// Switches off the effect on each slot from the last rebuild that holds the given id; more
	/// than one slot can match.
	/// </summary>
	public void CheckItemEffect(int id)
	{
		for(int i = 0; i < effectMoveList.Count; i++) {
			Transform slot = (Transform)effectMoveList[i];
			OneDaoJuLanData slotData = slot.GetComponent<OneDaoJuLanData>();
			OneItemDragEvent drag = slot.GetComponent<OneItemDragEvent>();
			if(drag.GetItemData().itemID == id) {
				slotData.SetEffectActive(false);
			}
		}
	}

	/// <summary>
	/// Rebuilds every slot from the actor's shortcut list, slot i showing entry i. Empty entries
	/// reset their slot and stay out of itemDataList, while skills and items copy their data, icon
	/// and cooldown state into the slot. A null or empty list leaves the bar unchanged.
	/// </summary>
	private void AddSkillItem()
	{
		ShortcutItem[] list = Main.actorMgr.GetSkillList(0);
		if (list != null && list.Length > 0)
		{
			ClearItemCon();
			itemDataList.Clear();
			effectMoveList.Clear();
			for (int i = 0; i < list.Length; i++) {
				Transform conTrans = (Transform)itemConList[i];
				OneDaoJuLanData script = conTrans.GetComponent<OneDaoJuLanData>();
				OneItemDragEvent itemDrag = conTrans.GetComponent<OneItemDragEvent>();
				GameUIItemDate itemDate = itemDrag.GetItemData();
				effectMoveList.Add(conTrans);
				script.currDragObj = itemDrag;
				UIButtonTween but = conTrans.GetComponent<UIButtonTween>();
				ImageNumberSet imgNum = (ImageNumberSet)imgNumUIList[i];
				ShortcutItem shortItem = list[i];
				// An unused entry resets every visible part of the slot and skips the lock and
				// list step at the end.
				if(!shortItem.bUsed) {
					itemDate.isHaveItem = false;
					but.enabled = false;
					script.isHaveItem = false;
					script.InitItemData();
					script.SetEffectActive(false);
					imgNum.InitNumUI(0);
					itemDate.iconSp.enabled = false;
					script.SetSkillLockState(false);
					script.SetWaiKuangState(2);
					itemDate.isLockSkill = false;
					continue;
				}
				if(shortItem.eType == ShortcutType.Skill) {
					itemDate.itemIcon = shortItem.skillStatus.fightSkillInfo.szIcon;
					itemDate.itemName = shortItem.skillStatus.strName;
					itemDate.itemID = shortItem.skillStatus.fightSkillInfo.nID;
					itemDate.itemMsg = shortItem.skillStatus.fightSkillInfo.szTips;
					itemDate.tipCDTime = shortItem.skillStatus.GetCDTime();
					itemDate.skillType = shortItem.skillStatus.fightSkillInfo.eType;
					itemDate.attMaxDistance = shortItem.skillStatus.fightSkillInfo.fCastDistance;
					itemDate.lossMP = shortItem.skillStatus.fightSkillInfo.nCostMP;
					itemDate.isChooseTarget = shortItem.skillStatus.fightSkillInfo.bSelectTarget;
					itemDate.ngType = shortItem.skillStatus.fightSkillInfo.eNeiGongType;
					script.isHaveItem = true;
					itemDate.isHaveItem = true;
					itemDate.isItem = false;
					itemDate.iconSp.enabled = true;
					itemDate.itemType = "skill";
					imgNum.InitNumUI(0);
					// Active skills use outline state 0 and passive ones 1, and each passes its
					// own atlas argument to CheckAtlasIcon.
					if(shortItem.skillStatus.fightSkillInfo.eType == SkillType.Initiative)
					{
						itemDate.fCanUseTime = shortItem.skillStatus.fCanUseTime;
						itemDate.fCDTime = shortItem.skillStatus.GetCDTime();
						script.SetWaiKuangState(0);
                        but.enabled = true;
						itemDate.iconSp.spriteName = BagItemManage.CheckAtlasIcon(itemDate.itemIcon,"1117");
						itemDate.iconSp.MakePixelPerfect();
						// While cooldown remains and no tween value is stored, the value is set to
						// 1 so MoveToZero animates from full.
						if(itemDate.fCanUseTime - Time.time >= 0 && script.currTweenValue == 0)
						    script.currTweenValue = 1;
						script.MoveToZero(itemDate.fCanUseTime);
						script.SetActionPlay(false);
						script.SetEffectActive(false);
					}
					else if(shortItem.skillStatus.fightSkillInfo.eType == SkillType.Passive)
					{
						itemDate.fCanUseTime = shortItem.skillStatus.fCanUseTime;
						itemDate.fCDTime = shortItem.skillStatus.GetCDTime();
						itemDate.iconSp.spriteName = BagItemManage.CheckAtlasIcon(itemDate.itemIcon,"1151");
						itemDate.iconSp.MakePixelPerfect();
						script.SetWaiKuangState(1);
                        but.enabled = true;
						if(itemDate.fCanUseTime - Time.time >= 0 && script.currTweenValue == 0)
						    script.currTweenValue = 1;
						script.MoveToZero(itemDate.fCanUseTime);

						Actor actor = Main.actorMgr.GetCurControlActor();
						// A usable passive skill that is active shows its effect and animation, a
						// usable inactive one is unmasked, and an unusable one is masked; all
						// three set isActiveSkill, which OnAcceptUpItem reads.
						if(actor.shortcutCtrl.CanUseShortcutItem(i)) {
							if(shortItem.skillStatus.bActive)
							{
								script.SetActionPlay(true);
								script.SetEffectActive(true);
								itemDate.isActiveSkill = true;
							}
							else
							{
								script.MaskBeiDongNotUse(false);
								script.SetActionPlay(false);
								script.SetEffectActive(false);
								itemDate.isActiveSkill = false;
							}
						}
						else {
							script.MaskBeiDongNotUse(true);
							script.SetActionPlay(false);
							script.SetEffectActive(false);
							itemDate.isActiveSkill = false;
						}
					}
				}
				else if(shortItem.eType == ShortcutType.Item) {
					ImageNumberSet lastItemNum = (ImageNumberSet)imgNumUIList[i];
					// An item entry with no item skips the lock and list step, and the slot keeps
					// its previous data.
					if(shortItem.item == null)
						continue;
					lastItemNum.SetShowNumber(shortItem.item.nNum);
					
					itemDate.itemIcon = shortItem.item.itemInfo.szIcon;
					itemDate.itemName = shortItem.item.itemInfo.szName;
					itemDate.itemID = shortItem.item.itemInfo.nID;
					itemDate.itemMsg = shortItem.item.itemInfo.szTips;

					itemDate.iconSp.spriteName = BagItemManage.CheckAtlasIcon(itemDate.itemIcon,"1150");
					itemDate.iconSp.MakePixelPerfect();
					itemDate.itemNum = shortItem.item.nNum;
					itemDate.bgType = shortItem.item.itemInfo.eType;
					itemDate.iconSp.enabled = true;
					itemDate.isHaveItem = true;
					script.isHaveItem = true;
					itemDate.isItem = true;
					itemDate.itemType = "item";

					script.SetActionPlay(false);
					script.SetEffectActive(false);
					script.SetWaiKuangState(0);
					
					itemDate.fCanUseTime = shortItem.item.fCanUseTime;
					itemDate.fCDTime = shortItem.item.itemInfo.nCDTime;
					// With cooldown left, the tween starts from the stored value (which is then
					// cleared) or else from 1, and runs to 0 over the remaining seconds: 3 s left
					// with 0.4 stored gives PlayTween(0.4, 0, 3).
					if(itemDate.fCanUseTime - Time.time > 0) {
					    float value = 0; //还有CD时间就播放CD动画
						if(script.currTweenValue != 0) {
							value = script.currTweenValue;
							script.currTweenValue = 0;
						}
						else if(itemDate.fCanUseTime - Time.time > 0 && script.currTweenValue == 0) {
							value = 1;
						}
						script.PlayTween(value,0,itemDate.fCanUseTime - Time.time);
					}
					but.enabled = true;
					// With cooldown remaining, the stored value ends at 1 here whichever path the
					// branch above took.
					if(itemDate.fCanUseTime - Time.time >= 0 && script.currTweenValue == 0)
						script.currTweenValue = 1;
					script.MoveToZero(itemDate.fCanUseTime);
					
					lastItemNum.SetShowNumber(itemDate.itemNum);
					// A used-up item is removed from the shortcuts and the whole bar is rebuilt
					// recursively; the rebuild has filled every slot, so this loop ends there.
					if(itemDate.itemNum == 0) { //如果道具被使用完则删除快捷键管理中的数据
						Main.actorMgr.RemoveShortcut(Main.actorMgr.GetCurControlActor().GetID(),i);
						this.AddSkillItem();
						but.Play(false);
						script.InitItemData();
						return;
					}
				}
				// Every filled slot takes its right-button lock flag from the shortcut entry and
				// joins itemDataList.
				itemDate.isLockSkill = shortItem.bSetRightClick;
				script.SetSkillLockState(shortItem.bSetRightClick);              
                itemDataList.Add(itemDate);
			}
			this.SetDaoJuLanVisible(false);
		}
		else
		{
			print("itemnotsss");
		}
	}

	/// <summary>
	/// Restarts the click cooldown animation on the slot showing itemID. The grid is the last
	/// itemDataList entry with that id; its fCanUseTime and isItem are refreshed from the first
	/// used shortcut with that id before the animation starts.
	/// </summary>
	public void SetCurrentSkillMask(int itemID)
	{
		if(itemDataList.Count <= 0) {
			return;
		}
		GameUIItemDate grid = null;
		for(int i = 0; i < itemDataList.Count; i++) {
			GameUIItemDate date = (GameUIItemDate)itemDataList[i];
			if(date.itemID == itemID) {
				grid = date;
			}
		}
		ShortcutItem[] list = Main.actorMgr.GetSkillList(0);
		foreach(ShortcutItem si in list) {
			// An id in the shortcut list but not yet in itemDataList has no grid to set.
			if(!si.bUsed || grid == null)
				continue;
			if(si.eType == ShortcutType.Skill) {
				if(itemID == si.skillStatus.fightSkillInfo.nID) {
					grid.fCanUseTime = si.skillStatus.fCanUseTime;
					grid.isItem = false;
					break;
				}
			}
			else if(si.eType == ShortcutType.Item) {
				if(itemID == si.item.itemInfo.nID) {
					grid.fCanUseTime = si.item.fCanUseTime;
					grid.isItem = true;
					break;
				}
			}
		}
		this.SetDaoJuLanVisible(false);
		
		// An id not on the bar ends here, after the visibility call.
		if(grid == null) {
			return;
		}
		OneDaoJuLanData script = 
			grid.itemdragObj.transform.GetComponent<OneDaoJuLanData>();
		script.OnClickItem(grid.fCanUseTime);
	}
}
