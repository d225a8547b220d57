/*
 * Drives the bag screen for the selected hero. InitAwake must run once first: it binds child
 * widgets by name into the equipment, attribute and title tables. After that, Open shows the
 * window and Display redraws everything for UIRoleHeadList.currHeroID. Each refresh reads the role
 * status again from Main.actorMgr, then redraws the attributes, the equipment slots and the item
 * list for the category in currType. Using an item, dragging one onto the body or unloading a slot
 * goes through Main.actorMgr and then redraws the affected parts; weapon or costume changes also
 * refresh the 3D model.
 */
using UnityEngine;
using System.Collections;
using Inspire.ServerBase;
using System.Collections.Generic;

public class BagWindow : MonoBehaviour {
	
	UIRoleHeadList uiActorList;
	BagItemManage uiItemList;
	/// <summary>
	/// Equipment slots, keyed by the number at the end of each slot's name. Key 0 is the slot that
	/// DisplayEquip reuses for both one-handed and two-handed weapons.
	/// </summary>
	Hashtable arrEquipList = new Hashtable();
	Hashtable imgBtnList = new Hashtable();
	/// <summary>
	/// Attribute value labels keyed by row number. DisplayAttribute writes keys 0 to 13, so every
	/// one of them must be created from the grid.
	/// </summary>
	Hashtable attaibuteList = new Hashtable();
	/// <summary>
	/// Tooltip data for the attribute rows. Rows 0 and 2 have no entry because they get no collider
	/// or hover handler.
	/// </summary>
	Hashtable attributeTips = new Hashtable();
	
	/// <summary>
	/// Category of items shown in the list, 0 to 4 as set by OnChangeItemList. Display resets it to
	/// 0.
	/// </summary>
	int currType;
	RoleStatus curRoleStatus;
	BagChooseItemState bagItemType;
	NGUIModelInfo modelInfo;
	UISprite currRoleNameSp;
	UILabel currRoleLevelLa;
	UIShowGameGlod myGlod;
	bool isUnEquip;
	string currUI = "bag";

	static Dictionary<string, int> reqFenDir = new Dictionary<string, int>()
	{
		{"10100_0",1},
		{"10100_1",2},
		{"10200",3}

	};
	static Dictionary<string, int> reqShiDir = new Dictionary<string, int>()
	{
		{"10300",1},
		{"10400",2},
		{"10500",3}
		
	};
	
	/// <summary>
	/// Must run before any other method, because every other method uses the widgets found here.
	/// </summary>
	public void  InitAwake()
	{
		
		this.transform.localPosition = new Vector3(0,0,0);
		
		// The search covers all descendants, not just direct children. GetComponentsInChildren
		// without an argument skips inactive objects, so a widget that starts inactive stays
		// unbound.
		Transform[] trans = this.transform.GetComponentsInChildren<Transform>();
		foreach(Transform child in trans)
		{
			switch(child.name)
			{
			case "FontRoleNameSprite":
				currRoleNameSp = child.GetComponent<UISprite>();
				break;
			case "RoleLevelLabel":
				currRoleLevelLa = child.GetComponent<UILabel>();
				break;
			case "ActorList":
				uiActorList = child.gameObject.GetComponent<UIRoleHeadList>();
				uiActorList.InitAwake();
				// Once the list finishes a change, FlushUIMessage is the name it reports to this
				// object, which redraws the bag for the newly chosen hero.
				uiActorList.callWhenFinished = "FlushUIMessage";
				uiActorList.eventReceiver = this.gameObject;
				break;
			case "AttributeGrid":
				for(int count = 0; count < child.childCount; count++)
				{
					Transform tempChild = child.GetChild(count);
					// Everything after the first 12 characters of the row name must parse as an
					// int. For example, a 12-character prefix followed by 5 gives id 5. A
					// duplicate id makes Hashtable.Add throw.
					int id = int.Parse(tempChild.name.Substring(12, tempChild.name.Length - 12));
					
					UILabel attLabel =  tempChild.Find("ValueLabel").GetComponent<UILabel>();
					attLabel.text = string.Empty;
					attaibuteList.Add(id, attLabel);
					
					// Rows 0 and 2 show only a value, so they have no collider, no hover tooltip
					// and no attributeTips entry.
					if(id == 0 || id == 2)continue;
					UISprite attSp = tempChild.Find("BGSprite").GetComponent<UISprite>();
					attSp.gameObject.AddComponent<BoxCollider>();
					UIEventListener listener = UIEventListener.Get(attSp.gameObject);
					UIBuffData tipsData = new UIBuffData();
					listener.onHover += OnHoverAttribute;
					listener.onClick += OnClickAttribute;
					tipsData.buffName = Localization.Localize("BagWindow-name" + id);	
					tipsData.buffMsg = Localization.Localize("BagWindow-Tip" + id);
					attributeTips.Add(id, tipsData);
				}
				break;
			case "ItemType":
				break;
			case "GoldUI":
				break;
			case "ItemList":
				uiItemList = child.GetComponent<BagItemManage>();
				// The same Hashtable instance is passed in, so slots added later in this loop by
				// the EquipUI case are in it too.
				uiItemList.InitAwake(arrEquipList);
				uiItemList.SetEventReceiver(this.gameObject, "OnUseItem");
				break;
			case "EquipUI":
				for(int count = 0; count < child.childCount; count ++)
				{
					Transform tempChild = child.GetChild(count);
					// The text after the first 7 characters is the slot id. The body part is id +
					// 1, so slot 0 starts as body part value 1.
					int id = int.Parse(tempChild.name.Substring(7, tempChild.name.Length - 7));
					UIEquip equipInfo = new UIEquip();
					equipInfo.eBodyPart = (BodyPart)(id +1);
					equipInfo.obj = tempChild.gameObject;
					equipInfo.slot = tempChild.GetComponent<OneItemDragEvent>();
					// Each slot gets an empty item and this window as its event receiver before
					// any equipment is shown.
					equipInfo.slot.InitAwake(null);
					GameUIItemDate itemData = equipInfo.slot.GetItemData();
					itemData.eventObj = this.gameObject;
					itemData.itemEquip = string.Empty;
					
					arrEquipList.Add(id, equipInfo);
					SetUIObjectEvent(itemData);
					
					UIEventListener listener = UIEventListener.Get(tempChild.gameObject);
					listener.onHover += this.OnHoverItem;
					listener.onPress += this.OnPressItem;
				}
				break;
			case "ArmButtonList":
				bagItemType = child.GetComponent<BagChooseItemState>();
				break;
			case "3DRoleModel":
				modelInfo = child.GetComponent<NGUIModelInfo>();
				break;
			case "Money":
				myGlod = child.GetComponent<UIShowGameGlod>();
				break;
			default:break;
			}
		}
		
		Transform tempUI = this.transform.Find("PublicBG/UITitleAnchor/UITitle").GetComponent<Transform>();
		for(int count = 0; count < tempUI.childCount; count ++)
		{
			Transform tempChild = tempUI.GetChild(count);
			// Title buttons are keyed by the number after the first 5 characters of their names.
			// SetGameTitleState reads keys 0 to Count-1, so those numbers must run without gaps
			// from 0.
			int id = int.Parse(tempChild.name.Substring(5, tempChild.name.Length - 5));
			imgBtnList.Add(id,tempChild.Find("Image Button").GetComponent<UIImageButton>());
		}
	}
	/// <summary>
	/// Clicking an attribute row closes its tooltip.
	/// </summary>
	void OnClickAttribute(GameObject go)
	{
		BuffTipManage.OnHoverShowTip(false, null);
	}
	void OnHoverAttribute(GameObject go, bool state)
	{
		// The hovered object is the row's BGSprite, so the id comes from its parent's name, parsed
		// the same way as in InitAwake.
		string name = go.transform.parent.name;
		int id = int.Parse(name.Substring(12, name.Length - 12));
		UIBuffData tipsData = (UIBuffData)attributeTips[id];
		BuffTipManage.OnHoverShowTip(state, tipsData);
	}
	/// <summary>
	/// Pressing a slot closes any item tooltip, for example when a drag starts.
	/// </summary>
	void OnPressItem(GameObject go, bool state)
	{
		BagItemTipManage.OnHoverItem(false, null, null, 0, 0,0,false);
	}
	/// <summary>
	/// Only title button 1 changes. While the bag is open it is drawn pressed and disabled, and it
	/// returns to normal on close. Every button is resized to its sprite.
	/// </summary>
	void SetGameTitleState(bool flg)
	{
		for(int count = 0; count < imgBtnList.Count; count ++)
		{
			UIImageButton imgBtn = (UIImageButton)imgBtnList[count];
			if(count == 1)
			{
				if(flg)
				{
					imgBtn.enabled = false;
					imgBtn.target.spriteName  = imgBtn.pressedSprite;
				}
				else 
				{
					imgBtn.enabled = true;
					imgBtn.target.spriteName  = imgBtn.normalSprite;
				}
			}
			
			imgBtn.target.MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// Called by the role head list after the hero selection changes. Unlike Display, it keeps the
	/// current category and also reloads the 3D model.
	/// </summary>
	public void FlushUIMessage()
	{
		curRoleStatus = Main.actorMgr.GetMajorMinorStatus(UIRoleHeadList.currHeroID);
		DisplayAttribute();
		DisplayEquip(); 
		uiItemList.Display(curRoleStatus, currType, currUI, false);
		modelInfo.ShowModelToUI(UIRoleHeadList.currHeroID);
		
	}
	
	void OnHoverItem(GameObject go, bool state)
	{
		OneItemDragEvent obj = go.GetComponent<OneItemDragEvent>();
		// An empty slot shows no tooltip and plays no sound.
		if (!obj.GetItemData().isHaveItem)
		{
			return;
		}
		BagItemTipManage.OnHoverItem(state, obj, null, 0,0,0,false);
		
		// The hover sound plays only when the pointer enters, not when it leaves. If the sound
		// asset is not found, nothing plays.
		if(!state)return;
		AudioClip mouseAudio = (AudioClip)Main.assetMgr.queryConstAsset("shubiaoxiangying_S", ABdataType.Sound);		
		if (mouseAudio != null)
		{
			NGUITools.PlaySound(mouseAudio,Main.audioMgr.getEffectVolume());
		}
	}
	/// <summary>
	/// The strings are handler names for this window. ItemUpRoleBody and ItemUpEquit match methods
	/// of this class, so renaming either method means changing its string here.
	/// </summary>
	void SetUIObjectEvent(GameUIItemDate ui)
	{
		ui.eventObj = this.gameObject;
		ui.itemAcceptUpEvent = "ItemAcceptUpEvent";
		ui.itemDiscardEvent = "ItemDiscardEvent";
		ui.onDoubleClickName = "ItemOnDoubleClickEvent";
		ui.onClickName = "ItemOnClickEvent";
		ui.itemUpRoleBody = "ItemUpRoleBody";
		ui.itemUpEquit = "ItemUpEquit";
	}
	
	/// <summary>
	/// The dropped item is the one from the slot the drag started in (oldItemDragObj). It is then
	/// used exactly as a double-click would use it through OnUseItem.
	/// </summary>
	public void ItemUpRoleBody(OneItemDragEvent itemEvent)
	{
		int itemId = itemEvent.GetItemData().oldItemDragObj.GetItemData().itemID;
		OnUseItem(itemId);
	}
	public void ItemUpEquit(OneItemDragEvent itemEvent)
	{
		UnloadEquip(itemEvent.gameObject);
	}
	/// <summary>
	/// Skips all work while the window is hidden, so callers can use it after any data change.
	/// </summary>
	public void FlushBeiBaoData()
	{
		if(this.gameObject.activeSelf)
		{
			curRoleStatus = Main.actorMgr.GetMajorMinorStatus(UIRoleHeadList.currHeroID);
			DisplayAttribute();
			DisplayEquip(); 
			uiItemList.Display(curRoleStatus, currType, currUI, false);
			SetShowCurrentGlod();
		}
	}
	
	/// <summary>
	/// InitButton runs before the window is shown, and Display later selects category 0 in the same
	/// button set.
	/// </summary>
	public void Open()
	{
		bagItemType.InitButton();
		this.gameObject.SetActive(true);
		SetGameTitleState(true);
		
		uiActorList.Display();
		Display();
	}
	public void Close()
	{
		
		// The next Open starts from the first hero in the list.
		UIRoleHeadList.chooseRoleIndex = 0;
		if(this.modelInfo != null)this.modelInfo.ClearModel();
		this.gameObject.SetActive(false);
		SetGameTitleState(false);
	}
	
	public void FlushUIData()
	{
		modelInfo.ShowModelToUI(UIRoleHeadList.currHeroID);
		Display();
	}
	/// <summary>
	/// Redraws only the item list. It passes true as the last argument, unlike the other calls, and
	/// keeps the existing role status.
	/// </summary>
	public void FlushBagDate()
	{
		uiItemList.Display(curRoleStatus, currType, currUI, true);
	}
	
	public void OnChangeItemList(GameObject go)
	{
		// A name not listed here keeps the previous category, but the list is still redrawn.
		switch(go.name)
		{
		case "Button0":
			currType = 0;
			break;
		case "Button1":
			currType = 1;
			break;
		case "Button2":
			currType = 2;
			break;
		case "Button3":
			currType = 3;
			break;
		case "Button4":
			currType = 4;
			break;
		default:break;
		}
		uiItemList.Display(curRoleStatus, currType, currUI, false);
	
	}
	
	public void OnUseItem(int i_nItemID)
	{
		// Nothing is redrawn when the actor manager rejects the item. On success, the list, slots
		// and attributes all change because an equip may move items between bag and body.
		if(Main.actorMgr.UseItem(curRoleStatus.nID, i_nItemID))
		{
			uiItemList.Display(curRoleStatus, currType, currUI, false);
			DisplayEquip();
			DisplayAttribute();
		}
	}
	
	public void UnloadEquip(GameObject go)
	{
		// The status is reloaded first so the unload applies to the hero selected right now.
		curRoleStatus = Main.actorMgr.GetMajorMinorStatus(UIRoleHeadList.currHeroID);
		
		foreach(DictionaryEntry entry in arrEquipList)
		{
			UIEquip equipUI = (UIEquip)entry.Value;
			if(equipUI.obj == go)
			{
				// nID 0 marks an empty slot, as set by InitEquipIcon, so there is nothing to
				// unload.
				if(equipUI.nID == 0)return ;
				Main.actorMgr.UnloadEquip(curRoleStatus.nID,equipUI.slot.chooseItemType);
				equipUI.slot.GetItemData().iconSp.spriteName = equipUI.slot.GetItemData().itemIcon;
				equipUI.slot.GetItemData().iconSp.enabled = false;
				equipUI.slot.GetItemData().isHaveItem = false;
				uiItemList.Display(curRoleStatus, currType, currUI, false);
				BagItemTipManage.OnHoverItem(false,equipUI.slot, null, 0,0,0,false);
				DisplayAttribute();
				// itemID still holds the removed item, because DisplayEquip set it and it is not
				// cleared here. The lookup decides whether the model's weapon or costume must be
				// redrawn.
				ItemInfo item = Main.dataMgr.itemData.GetItemInfo(equipUI.slot.GetItemData().itemID);
				if(item!=null)
				{
					if(item.eBodyPart == BodyPart.WuQi || item.eBodyPart== BodyPart.DoubleHandWuQi)
					{
						NGUIModelInfo.ChangeCurrModelArm();
					}
					if(item.eBodyPart == BodyPart.ShiZhuang)
					{
						NGUIModelInfo.FlushRoleShiZhuang();
					}
				}
				
				// Cleared last because the slot data above is still needed until this point.
				equipUI.nID = 0;
				break;
			}
		}
	}
	void Display()
	{
		// Starts from the current hero, selects category 0 both in the list and in the button set,
		// then redraws everything including gold.
		curRoleStatus = Main.actorMgr.GetMajorMinorStatus(UIRoleHeadList.currHeroID);
		currType = 0;
		bagItemType.SetIndexShowItemList(currType);
		DisplayAttribute();
		DisplayEquip();
		uiItemList.Display(curRoleStatus, currType, currUI, false);
		SetShowCurrentGlod();
	}
	public void SetShowCurrentGlod()
	{
		myGlod.SetCurrGlod(Main.itemMgr.GetMoney());
	}
	/// <summary>
	/// Maps a hero's localized display name to the sprite name of its name label. An unknown name
	/// gives string.Empty.
	/// </summary>
	string  GetRoleName(string name)
	{
		string temp = string.Empty;
		if (name == Localization.Localize("UIActorList-NanGongLi"))
		{
			temp = "10100_0";
		}
		else if (name == Localization.Localize("UIActorList-YeLvLi")) 
		{
			temp = "10100_1";
		}
		else if (name == Localization.Localize("UIActorList-YeLvQing"))
		{
			temp = "10400";
		}
		else if (name == Localization.Localize("UIActorList-ZhaoHeXian"))
		{
			temp = "10200";
		}
		else if (name == Localization.Localize("UIActorList-WenSiJiu"))
		{
			temp = "10500";
		}
		else if (name == Localization.Localize("UIActorList-YangBuFan"))
		{
			temp = "10300";
		}
		return temp;
	}
	void DisplayAttribute()
	{
		curRoleStatus = Main.actorMgr.GetMajorMinorStatus(UIRoleHeadList.currHeroID); 
		// For example, level 12 shows as lv12.
		currRoleLevelLa.text ="lv"+curRoleStatus.nLevel;
		currRoleNameSp.spriteName = GetRoleName(curRoleStatus.szName);
		currRoleNameSp.MakePixelPerfect();
		
		(attaibuteList[0] as UILabel).text      = AttributeWindow.CreateAttributeText(AttributeType.MaxHP,curRoleStatus);
		(attaibuteList[1] as UILabel).text      = AttributeWindow.CreateAttributeText(AttributeType.HPRecovery,curRoleStatus);
		(attaibuteList[2] as UILabel).text      = AttributeWindow.CreateAttributeText(AttributeType.MaxMP,curRoleStatus);
		(attaibuteList[3] as UILabel).text      = AttributeWindow.CreateAttributeText(AttributeType.MPRecovery,curRoleStatus);
		(attaibuteList[4] as UILabel).text      = AttributeWindow.CreateAttributeText(AttributeType.JianShang,curRoleStatus);
		(attaibuteList[5] as UILabel).text      = AttributeWindow.CreateAttributeText(AttributeType.QiangGong,curRoleStatus);
		(attaibuteList[6] as UILabel).text      = AttributeWindow.CreateAttributeText(AttributeType.WuLiGongJi,curRoleStatus);
		(attaibuteList[7] as UILabel).text      = AttributeWindow.CreateAttributeText(AttributeType.WuLiFangYu,curRoleStatus);
		(attaibuteList[8] as UILabel).text      = AttributeWindow.CreateAttributeText(AttributeType.ShanBi,curRoleStatus);
		(attaibuteList[9] as UILabel).text      = AttributeWindow.CreateAttributeText(AttributeType.HuiXin,curRoleStatus);
		(attaibuteList[10] as UILabel).text      = AttributeWindow.CreateAttributeText(AttributeType.BiSha,curRoleStatus);
		(attaibuteList[11] as UILabel).text     = AttributeWindow.CreateAttributeText(AttributeType.ZhiLiaoXiaoGuo,curRoleStatus);
		(attaibuteList[12] as UILabel).text     = AttributeWindow.CreateAttributeText(AttributeType.BaTi,curRoleStatus);
		(attaibuteList[13] as UILabel).text     = AttributeWindow.CreateAttributeText(AttributeType.WuLiPoFang,curRoleStatus);
	}
	
	/// <summary>
	/// Gives the localized label for each item category. Any other type gives string.Empty.
	/// </summary>
	string GetItemTypeName(ItemType i_eItemType)
	{
		switch(i_eItemType)
		{
		case ItemType.Equip:
			return Localization.Localize("BagWindow-ZhuangBei");
		case ItemType.Medicine :
			return Localization.Localize("BagWindow-YaoPin");
		case ItemType.AttackItem :
			return Localization.Localize("BagWindow-AnQi");
		case ItemType.SkillBook :
			return Localization.Localize("BagWindow-WuGongMiJi");
		case ItemType.SpecialItem:
			return Localization.Localize("BagWindow-TeShu");
		}
		return string.Empty;
	}
	
	void DisplayEquip()
	{
		// Every slot is emptied first, so a slot whose item was removed shows as empty after the
		// redraw.
		InitEquipIcon();
		Hashtable items = Main.actorMgr.GetEquip(curRoleStatus.nID);
		foreach(DictionaryEntry entry in items)
		{
			ItemInfo item = (ItemInfo)(entry.Value);
			// Both weapon kinds go into slot 0. Its accepted body part is switched to the weapon's
			// kind so that the match below finds it.
			if(item.eBodyPart == BodyPart.DoubleHandWuQi || item.eBodyPart == BodyPart.WuQi)
			{
				UIEquip tempEquip = (UIEquip)arrEquipList[0];
				tempEquip.eBodyPart = item.eBodyPart;
				tempEquip.slot.chooseItemType = item.eBodyPart;
			}
			foreach(DictionaryEntry innerEntry in arrEquipList)
			{
				UIEquip equipUI = (UIEquip)innerEntry.Value;
				OneItemDragEvent slot = equipUI.slot;
				// The first slot whose accepted body part equals the item's gets the item. An item
				// with no matching slot is not shown.
				if(slot.chooseItemType == item.eBodyPart)
				{
					equipUI.nID = item.nID;
					GameUIItemDate itemData = slot.GetItemData();
					itemData.itemType = item.eBodyPart.ToString();
					itemData.itemIcon = item.szIcon;
					itemData.itemMsg = item.szTips;
					itemData.itemName = item.szName;
					itemData.bgType = ItemType.Equip;
					itemData.itemID = item.nID;
					itemData.iconSp.spriteName =  BagItemManage.CheckAtlasIcon(itemData.itemIcon,"kkkkkkkkk");
					itemData.iconSp.enabled = true;
					itemData.isHaveItem = true;
                    itemData.needLevel = item.nUseLevel;
					itemData.roleLevel = curRoleStatus.nLevel;
                    itemData.nActorID = item.nActorID;
                    itemData.equipAttributMsg = item.GetEquipAttributeInfo();
					itemData.mBodyPart = item.eBodyPart;
					itemData.eSexType = item.eSexType;
					break;
				}
			}
			
		}
		// Refreshes the model's weapon and costume once, after all slots are filled.
		NGUIModelInfo.ChangeCurrModelArm();
		NGUIModelInfo.FlushRoleShiZhuang();
	}
	
	void InitEquipIcon()
	{
	
		foreach(DictionaryEntry entry in arrEquipList)
		{
			UIEquip equipUI = (UIEquip)entry.Value;
			equipUI.nID = 0;
			equipUI.slot.GetItemData().iconSp.enabled = false;
			equipUI.slot.GetItemData().isHaveItem = false;
		}
		
	}
	
	
	void AddIconToEquip(OneItemDragEvent itemSlot, string iconName)
	{
		itemSlot.GetItemData().iconSp.spriteName = iconName;
		itemSlot.GetItemData().iconSp.enabled = true;
	}
}
