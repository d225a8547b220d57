/*
 * Drives a paged bag grid of item slots in a Unity UI. InitAwake must run first: it finds the
 * slots under ItemPanel/ItemsTable and splits them into the visible grid (itemList) and a spare
 * row (tempUIList). It sets up the cooldown overlays and attaches a ChangePageManage, whose click,
 * scroll and drag page events all lead to ShowItemInPage. Display filters the item manager's items
 * by category into currItemTypeTotal, works out the page count and fills the slots. Play, StopPlay
 * and TweenOver slide rows between fixed Y positions, using a shared counter of running tweens to
 * know when to redraw. Hovering a filled slot opens a tooltip, paired with the equipped item of
 * the same body part when one exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BagItemManage : MonoBehaviour
{
	private int actorID;
	/// <summary>
	/// Visible grid slots keyed by slot index 0..pageTotal-1. ShowItemInPage and ClearItemData read
	/// it by those int keys.
	/// </summary>
	private Hashtable itemList = new Hashtable();
	private int roleLevel;
	private GameObject eventReceiver;
	private string szMethodName;

	/// <summary>
	/// Items of the selected category keyed by contiguous ints from 0, in the order Display finds
	/// them. Page math indexes straight into it.
	/// </summary>
	private Hashtable currItemTypeTotal = new Hashtable();
	/// <summary>
	/// Read by OnHoverItem with int keys 0..Count-1, each value cast to UIEquip.
	/// </summary>
	private Hashtable arrEquipList;

	/// <summary>
	/// Initial local position of each slot by slot index. ShowItemInPage restores slots to these
	/// positions after any sliding.
	/// </summary>
	private Hashtable oldPosList = new Hashtable();
	/// <summary>
	/// Set in InitAwake from the slot icon atlas (the last slot processed wins). CheckAtlasIcon
	/// dereferences it, so it needs InitAwake to have run.
	/// </summary>
	private static UIAtlas itemAtlas;
	/// <summary>
	/// Spare slots whose index is pageTotal or higher, keyed by index % pageTotal. They act as an
	/// extra row that slides in during Play.
	/// </summary>
	private Hashtable tempUIList = new Hashtable();
	private float tweenTime = 0.5f;

	/// <summary>
	/// Also the step per page: each page advances the first shown item by lineCount.
	/// </summary>
	private int lineCount = 5;//行数
	private int pageTotal = 35;//每页数量
	/// <summary>
	/// Count of position tweens still running. Play and StopPlay add one per tween, and TweenOver
	/// removes one.
	/// </summary>
	private static int itemCount;
	private bool isPlaying;

	private ScrollBarReceiveEvent mySCBar;
	
	/// <summary>
	/// Row Y positions, top to bottom. Play finds a slot's row by exact equality with its current Y
	/// and moves it one entry.
	/// </summary>
	private float[] posYList = new float[] {46, 0, -46, -92, -138, -184, -230, -276, -322}; 
	private string currUIWindow;
	private ChangePageManage pageManage;
	
	private OneItemDragEvent currItemDragData;
	private bool isScrollMouse;
	
	
	public void InitAwake(Hashtable equipList)
	{
		arrEquipList = equipList;
		
		mySCBar = this.transform.Find("DragBar/BagScrollBar").GetComponent<ScrollBarReceiveEvent>();
		
		Transform itemTable = this.transform.Find("ItemPanel/ItemsTable");
		
		BoxCollider bc = (itemTable.gameObject.AddComponent<BoxCollider>());
		bc.center = new Vector3(95.5f, -138, 0);
		bc.size = new Vector3(235, 320, 1);
		
		pageManage = itemTable.gameObject.AddComponent<ChangePageManage>();
		pageManage.lineCount = lineCount;
		pageManage.myCustomScrollbar = mySCBar.GetComponent<CustomScrollBar>();
		pageManage.pageTotal = pageTotal;
		
		pageManage.onMouseClickEvent += OnMouseClickGameUI;
		pageManage.onMouseScrollEvent += OnMouseScrollGameUI;
		pageManage.onMoveScrollEvent += OnMoveScrollGameUI;
		
		// A near-zero cooldown, so scroll events are not throttled in practice.
		pageManage.onScrollCDTime = 0.0001f;
		
		UIEventListener tableListener = UIEventListener.Get(bc.gameObject);
		tableListener.onScroll += OnScrollGameUI;
		
		for (int i = 0; i < itemTable.childCount; i++)
		{			
			Transform child = itemTable.GetChild(i);
			// The slot index is everything after the first nine characters of the slot name, e.g.
			// nine characters followed by "12" gives 12. Names with a non-numeric tail make
			// int.Parse throw.
			int slotIndex = int.Parse(child.name.Substring(9, child.name.Length - 9));
			
			OneItemDragEvent itemDragData = child.Find("OnlyCanBox").GetComponent<OneItemDragEvent>();
			
			itemDragData.InitAwake(null);
			
			// Adds the cooldown overlay sprite, drawn from the icon atlas, to each slot's
			// OnlyCanBox.
			itemDragData.GetItemData().effectSp = NGUITools.AddSprite(child.Find("OnlyCanBox").gameObject, itemDragData.GetItemData().iconSp.atlas, "zjm_006");
			GameObject effectObj = itemDragData.GetItemData().effectSp.gameObject;
			itemDragData.GetItemData().customTween = effectObj.AddComponent<CustomOneToZeroTween>();
			itemDragData.GetItemData().customTween.uiSpObj = itemDragData.GetItemData().effectSp;
			itemDragData.GetItemData().customTween.eventReceiver = this.gameObject;
			itemDragData.GetItemData().customTween.callWhenFinished = string.Empty;
			// Placeholder tween settings. StartItemCDTime overwrites from, to, duration and
			// callback before each real run.
			itemDragData.GetItemData().customTween.duration = 0.001f;
			itemDragData.GetItemData().customTween.to = 0;
			
			effectObj.name = "EffectSprite";
			effectObj.transform.parent = child.Find("OnlyCanBox");
			effectObj.transform.localPosition = new Vector3(0, 0, -10);
			effectObj.transform.localEulerAngles = Vector3.zero;
			effectObj.transform.localScale = Vector3.one;
			
			effectObj.layer = this.gameObject.layer;
			
			// A Radial360 fill lets the tween sweep the overlay away as the cooldown runs out. It
			// stays hidden until a cooldown starts.
			itemDragData.GetItemData().effectSp.type = UISprite.Type.Filled;
			itemDragData.GetItemData().effectSp.fillDirection = UISprite.FillDirection.Radial360;
			itemDragData.GetItemData().effectSp.MakePixelPerfect();
			itemDragData.GetItemData().effectSp.enabled = false;
			
			GameUIItemDate currItemData = itemDragData.GetItemData();

			currItemData.posTween = child.GetComponent<TweenPosition>();
			// With from equal to to, playing this tween does not move the slot until Play assigns
			// a target.
			currItemData.posTween.from = child.localPosition;
			currItemData.posTween.to = child.localPosition;
			currItemData.posTween.eventReceiver = this.gameObject;
			
			currItemData.imgNumObj = child.Find("ItemNumberGrid").GetComponent<ImageNumberSet>();
			currItemData.imgNumObj.InitAwake(false);
			
			currItemData.isHaveItem = false;
			
			itemAtlas = currItemData.iconSp.atlas;
				
			oldPosList.Add(slotIndex, child.localPosition);
			
			SetUIObjectEvent(currItemData);
			
			// Example: with pageTotal 35, slot 35 goes to the spare row at key 0 and slot 39 at
			// key 4. Hashtable.Add throws on a duplicate key.
			if(slotIndex >= pageTotal)
			{
				tempUIList.Add(slotIndex % pageTotal, itemDragData);
			}
			else
			{
				itemList.Add(slotIndex, itemDragData);
			}
			
			UIEventListener itemListener = UIEventListener.Get(itemDragData.gameObject);
			itemListener.onHover += OnHoverItem;
			itemListener.onPress += OnPressItem;
			itemListener.onDrag += OnDragItem;
			itemListener.onScroll += OnScrollGameUI;
		}
	}
	
	private void OnMouseClickGameUI(GameObject go, int page)
	{
		ShowItemInPage(page);
	}
	
	private void OnMouseScrollGameUI(GameObject go, int page)
	{
		ShowItemInPage(page);
	}

	private void OnMoveScrollGameUI(GameObject go, int page)
	{
		ShowItemInPage(page);
	}

	
	/// <summary>
	/// Sets isScrollMouse only when there is more than one page and the scroll came from an item,
	/// not the table collider. After the redraw, ShowItemInPage then re-hovers the slot under the
	/// mouse and refreshes its tooltip.
	/// </summary>
	private void OnScrollGameUI(GameObject go, float delta)
	{
		
		if(pageManage.totalPage > 1)
		{
			if(go.name != "ItemsTable")
			{
				isScrollMouse = true;
			}
		}
		
		pageManage.MouseScrollSetPage(delta);
	}
	
	/// <summary>
	/// Linear search of the atlas sprites. It returns spName when a sprite has that name and the
	/// default name otherwise.
	/// </summary>
	public static string CheckAtlasIcon(string spName, string defauleIconName = "kkkkkkkkk")
	{
		foreach (UIAtlas.Sprite tempSp in itemAtlas.spriteList)
		{
			if (tempSp.name == spName)
			{
				return spName;
			}
		}
		return defauleIconName;
	}

	/// <summary>
	/// Stores method names of this component on the slot data as callback targets. These strings
	/// must match the method names below, or those events will not arrive.
	/// </summary>
	private void SetUIObjectEvent(GameUIItemDate ui)
	{
		ui.eventObj = this.gameObject;
		ui.itemAcceptUpEvent = "ItemAcceptUpEvent";
		ui.itemDiscardEvent = "ItemDiscardEvent";
		ui.onDoubleClickName = "ItemOnDoubleClickEvent";
		ui.onClickName = "ItemOnClickEvent";
		ui.itemUpRoleBody = "ItemUpRoleBody";
		ui.onPressFalseClickName = "OnDragUpItemEvent";
		ui.itemDragHaveItemEvent = "OnDragItemEvent";
	}
	
	/// <summary>
	/// If cooldown time remains and the overlay value is 0, the sweep restarts from 1 (full). It
	/// then runs to 0 over the remaining seconds. Example: fCanUseTime 4 seconds ahead gives a
	/// 4-second tween from 1 to 0, and ItemCDTimeTweenOver runs at the end.
	/// </summary>
	private void StartItemCDTime(OneItemDragEvent itemdrag)
	{
		GameUIItemDate itemData = itemdrag.GetItemData();
		if (itemData.fCanUseTime - Time.time >= 0)
		{
			if(itemData.customTween.currTweenNum == 0)
			{
				itemData.customTween.currTweenNum = 1;
			
			}
		}
		itemData.customTween.from = itemData.customTween.currTweenNum;
		itemData.customTween.to = 0;
		itemData.effectSp.enabled = true;
		
		itemData.customTween.callWhenFinished = "ItemCDTimeTweenOver";
		
		itemData.customTween.duration = itemData.fCanUseTime - Time.time;
		itemData.customTween.Play(true);
		itemData.customTween.Reset();
		
		
		
	}
	
	private void ItemCDTimeTweenOver(CustomOneToZeroTween customTween)
	{
		// When the sweep ends, asks FightUIInterface to refresh bag data, then hides the overlay.
		FightUIInterface.FlushBagItemData();
		customTween.uiSpObj.enabled = false;
	}
	
	/// <summary>
	/// Parks the spare row at the bottom ("up") or top (any other value) and fills its icons from
	/// the items that would scroll into view. Example, page 2 with 5 per row and 35 per page: "up"
	/// gives start 5+30=35, so the row shows items 35..39; otherwise the start is 5. Slots past the
	/// item count get their icon hidden.
	/// </summary>
	private void SetItemUIPosition(string direct)
	{	
		int itemIndex = 0;
		for (int i = 0; i < tempUIList.Count; i++)
		{	
			OneItemDragEvent tempItemDrag = (OneItemDragEvent)tempUIList[i];
			GameUIItemDate currItemData = tempItemDrag.GetItemData();
			Transform parentTs = tempItemDrag.transform.parent;
			
			if (direct == "up") 
			{
				parentTs.localPosition = new Vector3(parentTs.localPosition.x, posYList[posYList.Length - 1], parentTs.localPosition.z);
				itemIndex = (pageManage.currentPage - 1) * pageManage.lineCount + (pageManage.pageTotal - pageManage.lineCount);
			}
			else
			{
				parentTs.localPosition = new Vector3(parentTs.localPosition.x, posYList[0], parentTs.localPosition.z);
				itemIndex = (pageManage.currentPage - 1) * pageManage.lineCount;
			}
			
			if(itemIndex + i >= currItemTypeTotal.Count)
			{
				currItemData.iconSp.enabled = false;
			}
			else
			{
				Item itemData = (Item)currItemTypeTotal[itemIndex + i];
				currItemData.iconSp.spriteName = itemData.itemInfo.szIcon;
				currItemData.iconSp.enabled = true;
			}
			
			// Sets from and to to the new position so a later Play starts from there.
			currItemData.posTween.from = parentTs.localPosition;
			currItemData.posTween.to = parentTs.localPosition;
		}
	}
	
	public void OnClickChangeLine(GameObject go)
	{	
		// Only the button named BottomImageButton moves forward one page. Any other sender moves
		// back one page.
		if(go.name == "BottomImageButton")//下一页
		{
			pageManage.MouseClickSetPage(1);
		}
		else//上一页
		{
			pageManage.MouseClickSetPage(-1);
		}
	}
	
	public void SetCurrentPage()
	{
		
	}
	
	
	/// <summary>
	/// Finishes any slide at once by replaying each tween with a near-zero duration to its current
	/// target. It resets and recounts itemCount, so TweenOver still triggers the redraw once all of
	/// them end.
	/// </summary>
	private void StopPlay()
	{	
		itemCount = 0;
		for (int i = 0; i < itemList.Count; i++)
		{
				
			OneItemDragEvent itemDrag = (OneItemDragEvent)itemList[i];
			GameUIItemDate itemData = itemDrag.GetItemData();
			itemData.posTween.from = itemData.posTween.transform.localPosition;
			
			itemData.posTween.duration = 0.0001f;
			
			itemData.posTween.callWhenFinished = "TweenOver";
			itemData.posTween.Play(true);
            itemData.posTween.Reset();
			itemCount++;
			
			// Only the first lineCount grid slots have spare-row partners in tempUIList.
			if(i < lineCount)
			{
				OneItemDragEvent tempItemDrag = (OneItemDragEvent)tempUIList[i];
				GameUIItemDate tempItemData = tempItemDrag.GetItemData();
				tempItemData.posTween.from = tempItemData.posTween.transform.localPosition;
				tempItemData.posTween.duration = 0.0001f;
				
				tempItemData.posTween.callWhenFinished = "TweenOver";
				tempItemData.posTween.Play(true);
				tempItemData.posTween.Reset();
				itemCount++;
			}
		}
	}
	
	/// <summary>
	/// Slides every grid slot one row: "up" moves to the previous posYList entry, anything else to
	/// the next. Each slot's current Y must equal a posYList entry exactly. The spare row moves to
	/// the second-to-last entry ("up") or the second entry.
	/// </summary>
	private void Play(string direct)
	{
		isPlaying = true;

		for (int i = 0; i < itemList.Count; i++)
		{
				
			OneItemDragEvent itemDrag = (OneItemDragEvent)itemList[i];
			GameUIItemDate itemData = itemDrag.GetItemData();
			int index = 0;
			for(; index < posYList.Length; index ++)
			{
				if(posYList[index] == itemData.posTween.transform.localPosition.y)
				{
					break;
				}	
			}
			
			itemData.posTween.from = itemData.posTween.transform.localPosition;
			if(direct == "up")
			{
				
				itemData.posTween.to = new Vector3(itemData.posTween.transform.localPosition.x, posYList[index - 1], itemData.posTween.transform.localPosition.z);
			}
			else
			{
				
				itemData.posTween.to = new Vector3(itemData.posTween.transform.localPosition.x, posYList[index + 1], itemData.posTween.transform.localPosition.z);
			}
			
			itemData.posTween.duration = tweenTime;
			
			itemData.posTween.callWhenFinished = "TweenOver";
			itemData.posTween.Play(true);
            itemData.posTween.Reset();
			itemCount++;
			
			if(i < lineCount)
			{
				OneItemDragEvent tempItemDrag = (OneItemDragEvent)tempUIList[i];
				GameUIItemDate tempItemData = tempItemDrag.GetItemData();
				tempItemData.posTween.from = tempItemData.posTween.transform.localPosition;
				tempItemData.posTween.to = direct == "up" ? new Vector3(tempItemData.posTween.transform.localPosition.x, posYList[posYList.Length - 2], tempItemData.posTween.transform.localPosition.z) : new Vector3(tempItemData.posTween.transform.localPosition.x, posYList[1], tempItemData.posTween.transform.localPosition.z);
				tempItemData.posTween.duration = tweenTime;
				
				tempItemData.posTween.callWhenFinished = "TweenOver";
				tempItemData.posTween.Play(true);
                tempItemData.posTween.Reset();
				itemCount++;
			}
		}
	}
	
	/// <summary>
	/// Each finished tween calls this. When the last one ends, the page is redrawn at the rest
	/// positions and the spare row is parked and hidden again.
	/// </summary>
	private void TweenOver()
	{
		itemCount--;
		if(itemCount == 0)
		{
			isPlaying = false;
			ShowItemInPage(pageManage.currentPage);
			InitOneLineItem();
		}
	}
	
	private void InitOneLineItem()
	{
		for(int i = 0; i < tempUIList.Count; i++)
		{
			OneItemDragEvent itemDrag = (OneItemDragEvent)tempUIList[i];
			GameUIItemDate itemData = itemDrag.GetItemData();
			// Parks every spare slot at the lowest row Y and hides its icon.
			itemData.posTween.transform.localPosition = new Vector3(itemData.posTween.transform.localPosition.x, posYList[posYList.Length - 1], itemData.posTween.transform.localPosition.z);
			itemData.iconSp.enabled = false;
		}
	}
	
	/////////////////////////////////////////////////////////////////////////////////////////
	private void OnDragItemEvent(OneItemDragEvent itemDrag)
	{
		// Starting a drag hides the tooltip through ItemOnClickEvent. Non-equipment items also
		// call SetDaoJuLanChildrenVisible(true), and release undoes this in OnDragUpItemEvent.
		ItemOnClickEvent(itemDrag);
		if(itemDrag.GetItemData().bgType != ItemType.Equip)
		{
			FightUIInterface.SetDaoJuLanChildrenVisible(true);
		}
	}
	
	private void OnDragUpItemEvent(OneItemDragEvent itemDrag)
	{
		FightUIInterface.SetDaoJuLanChildrenVisible(false);
	}
	
	public void SetEventReceiver(GameObject i_eventReceiver, string i_szMethodName)
	{
		// Target and method name for OnUseItem.
		eventReceiver = i_eventReceiver;
		szMethodName = i_szMethodName;
	}

	public void OnUseItem(GameUIItemDate itemdata)
	{
		if (eventReceiver != null)
		{
			// Sends only the item ID, and only for a usable item with a receiver set.
			// DontRequireReceiver means a missing method fails silently.
			if (itemdata.bCanUse)
			{
				eventReceiver.SendMessage(szMethodName, itemdata.itemID, SendMessageOptions.DontRequireReceiver );
			}
		}
	}

	/// <summary>
	/// Maps a category tab to type codes, and Display matches an item when its eType equals a code
	/// plus one. Example: tab 1 gives codes 1 and 2, so items with eType 2 or 3. An unknown tab
	/// returns an empty list, and Display then shows nothing.
	/// </summary>
	public ArrayList GetItemType(int index)
	{
		ArrayList temp = new ArrayList();
		switch (index) 
		{
		case 0:
			temp.Add(0);
			break;
		case 1:
			temp.Add(1);
			temp.Add(2);
			break;
		case 2:
			temp.Add(3);
			break;
		case 3:
			temp.Add(4);
			break;
		case 4:
			temp.Add(5);
			temp.Add(6);
			temp.Add(7);
			temp.Add(8);
			temp.Add(9);
			temp.Add(10);
			
			break;
		}
		
		return temp;
	}

	public void Display(RoleStatus roleStatus, int i_nItemType, string currUI, bool isFlush = false)
	{
		// Returns before clearing, so a null role leaves the grid as it was.
		if (roleStatus == null) return;
		ClearItemData();
		currUIWindow = currUI;
		// A SortedList enumerates in ascending key order, which fixes the order of the filtered
		// items.
		SortedList<int, Item> itemAllList = Main.itemMgr.GetAllItems();
		actorID = roleStatus.nID;
		roleLevel = roleStatus.nLevel;
		ArrayList tempList = GetItemType(i_nItemType);
		currItemTypeTotal.Clear();
		
		int findIndex = 0;
        foreach (KeyValuePair<int, Item> kvp in itemAllList)
        {
			Item itemData = kvp.Value;
			
			bool isHave = false;
			for(int i = 0; i < tempList.Count; i++)
			{
				int index = (int)tempList[i];
				if((int)itemData.eType == index + 1)
				{
					isHave = true;
					break;
				}
			}
			
			if(!isHave)
			{
				continue;
			}
			
			currItemTypeTotal.Add(findIndex, itemData);
				
			findIndex++;
        }
		// With no matches, the page count is 0 and the page is reset to 1. The slots stay cleared
		// by ClearItemData.
		if(currItemTypeTotal.Count <= 0)
		{
			pageManage.totalPage = 0;
			pageManage.currentPage = 1;
			return;
		}
		else
		{			
			// The first page holds pageTotal items, and each further page reveals lineCount more.
			// Example: 47 items gives ceil((47-35)/5)=3, so 4 pages; page 4 starts at item 15 and
			// shows 15..49. 35 items or fewer give 1 page.
			pageManage.totalPage = Mathf.CeilToInt((float)(currItemTypeTotal.Count - pageManage.pageTotal)/ pageManage.lineCount) <= 0 ? 1 : Mathf.CeilToInt((float)(currItemTypeTotal.Count - pageManage.pageTotal)/ pageManage.lineCount) + 1;
		}
		
		// A flush keeps the current page, e.g. when redrawing after an item is used.
		if(!isFlush)
		{
			pageManage.currentPage = 1;
		}
		
		ShowItemInPage(pageManage.currentPage);
	}
	
	private void ShowItemInPage(int index)
	{
		ClearItemData();
		// Example: page 3 gives start 10, so grid slot i shows item 10+i.
		int startIndex = (index - 1) * lineCount;
		int unIndex = 0;
		for(int i = 0; i < itemList.Count; i ++)
		{
			int findIndex = startIndex + i;
			OneItemDragEvent itemDrag = (OneItemDragEvent)itemList[i];
			GameUIItemDate itemData = itemDrag.GetItemData();
			// Undoes any sliding left from Play before filling.
			itemData.posTween.transform.localPosition = (Vector3)oldPosList[i];
			if(findIndex >= currItemTypeTotal.Count)
			{
				itemData.iconSp.enabled = false;
			}
			else//有道具
			{
				Item item = (Item)currItemTypeTotal[findIndex];
				itemData.imgNumObj.SetShowNumber(item.nNum);
				
				itemData.iconSp.color = Color.white;
				
				itemData.itemID = item.nID;
				itemData.itemNum = item.nNum;
				itemData.itemName = item.strName;
				itemData.itemIcon = item.strIcon;

				// Falls back to sprite "1150" when the item's icon is not in the atlas.
				itemData.iconSp.spriteName = CheckAtlasIcon(item.strIcon, "1150");
				
				itemData.isHaveItem = true;
				itemData.iconSp.enabled = itemData.isHaveItem;
				
				itemData.isItem = true;
				itemData.doubleTipViewOrder = currUIWindow;
				
				itemData.roleLevel = roleLevel;

				itemData.bgType = item.eType;
				
				if (item.itemInfo != null)
				{
					itemData.mBodyPart = item.itemInfo.eBodyPart;
					itemData.equipAttributMsg = item.itemInfo.GetEquipAttributeInfo();
					itemData.fCDTime = item.itemInfo.nCDTime;

					itemData.itemType = item.itemInfo.eBodyPart.ToString();
					itemData.itemMsg = item.itemInfo.szTips;
					
					itemData.needLevel = item.itemInfo.nUseLevel;
		
					itemData.nActorID = item.itemInfo.nActorID;
					
					itemData.eSexType = item.itemInfo.eSexType;
					
					// Starts the overlay sweep only while the item's use time is still ahead.
					itemData.fCanUseTime = item.fCanUseTime;
					if (itemData.fCanUseTime - Time.time >= 0)
					{
						StartItemCDTime(itemDrag);
					}
					
				}
				else
				{
					// Items without itemInfo get body part None, a localized message and icon
					// "9000".
					itemData.mBodyPart = BodyPart.None;
					itemData.itemMsg = Localization.Localize("BagItemManage-jaingli");
					itemData.itemIcon = "9000";
					itemData.iconSp.spriteName = itemData.itemIcon;
				}
				
				// Drag rules, with later ones winning: equipment can always be dragged, and other
				// types depend on the item manager. The ShiZhuang body part forces dragging on,
				// and SkillBook forces it off. An unusable item with a body part is blocked too.
				itemDrag.isCanDrag = itemData.bgType == ItemType.Equip ? true : Main.itemMgr.CanMoveToShortcutItem(itemData.bgType);
				if(item.itemInfo != null)
				{
					if(item.itemInfo.eBodyPart ==  BodyPart.ShiZhuang)
					{
						itemDrag.isCanDrag = true;
					}
				}
				if(item.itemInfo != null && item.itemInfo.eType ==  ItemType.SkillBook)
				{
					itemDrag.isCanDrag = false;
				}
				if (!Main.actorMgr.CanUseItem(actorID, itemData.itemID))
				{
					itemData.bCanUse = false;
					if (itemData.mBodyPart != BodyPart.None)
					{
						if(itemData.itemMsg != Localization.Localize("BagItemManage-jaingli"))
						{
							// Unusable items are darkened, except those showing the localized
							// message set for items without itemInfo.
							itemData.iconSp.color = Color.black;
						}
						itemDrag.isCanDrag = false;
					}
				}
				else
				{
					itemData.bCanUse = true;
					itemData.iconSp.color = Color.white;
				}
				// Icon "9000" always stays white, even when unusable.
				if(itemData.itemIcon == "9000")
				{
					itemData.iconSp.color = Color.white;
				}
				
				if(isScrollMouse)
				{
					// After a scroll redraw, re-hovers the slot last hovered so its tooltip shows
					// the item now in it.
					if(currItemDragData != null && currItemDragData == itemDrag)
					{
						OnHoverItem(currItemDragData.gameObject, true);	
					}
				}
				unIndex ++;
			}
		}
	}

	/// <summary>
	/// 装备特殊处理，服务端流水号没有加颜色信息，所以客户端需要加颜色处理
	/// </summary>
	private string GetItemName(string name)
	{
		// Equipment names carry a leading letter, which is dropped and turned into an NGUI color
		// tag. Example: "GSword" gives "[96ff00]Sword[-]" and "BSword" gives "[00DEFF]Sword[-]".
		// Any other name keeps every character and is wrapped in white.
		if (name == string.Empty)
		{
			return name;
		}
		String firstStr = name.Substring(0, 1);
		String SecStr = name.Substring(1, name.Length - 1);
		
		String returnStr = string.Empty;

		if (firstStr == "G")
		{
			returnStr = "[96ff00]" + SecStr + "[-]";
		}
		else if (firstStr == "B")
		{
			returnStr = "[00DEFF]" + SecStr + "[-]";
		}
		else
		{
			returnStr = "[ffffff]" + name + "[-]";
		}

		return returnStr;
	}
	
	public void ClearItemData()
	{
		// Hides icons and zeros counts on the visible grid only. A cooldown overlay is hidden only
		// when its tween value is non-zero.
		for (int i = 0; i < itemList.Count; i++)
		{	
			OneItemDragEvent itemDrag = (OneItemDragEvent)itemList[i];
			GameUIItemDate itemData = itemDrag.GetItemData();
			itemData.isHaveItem = false;
			itemData.iconSp.enabled = itemData.isHaveItem;
			itemData.imgNumObj.InitNumUI(0);
			if(itemData.customTween.currTweenNum == 0)
			{
				continue;
			}
			itemData.effectSp.enabled = false;
		}
	}
	
	public void ShowNextPage()
	{
		pageManage.MouseClickSetPage(1);
	}
	
	public void ShowPrePage()
	{
		pageManage.MouseClickSetPage(-1);
	}
	
	public void ItemOnClickEvent(OneItemDragEvent itemEvent)
	{
		// A single click only closes any open tooltip.
		BagItemTipManage.OnHoverItem(false, null, null);
	}
	
	public void ItemOnDoubleClickEvent(OneItemDragEvent itemEvent)
	{
		BagItemTipManage.OnHoverItem(false, null, null);
		// A double click closes the tooltip and then tries to use the item.
		OnUseItem(itemEvent.GetItemData());
	}
	
	public void ItemDiscardEvent(OneItemDragEvent itemEvent)
	{
		FightUIInterface.OnDicscardItem(itemEvent);
	}
	
	public void ItemAcceptUpEvent(OneItemDragEvent itemEvent)
	{
	}
	
	//////////////////////////////////////////////////////////////////////////////////////
	
	private void OnDragItem(GameObject go, Vector2 delta)
	{
		// Resolves the slot from its parent's name as InitAwake does. Empty slots return at once,
		// and filled ones take no further action here.
		string slotName = go.transform.parent.name;
		int index = int.Parse(slotName.Substring(9, slotName.Length - 9));
		OneItemDragEvent itemDrag = (OneItemDragEvent)(index < pageTotal ? itemList[index] : tempUIList[index % pageTotal]);
		
		if(!itemDrag.GetItemData().isHaveItem)
		{
			return;
		}
	}
	
	private void OnPressItem(GameObject go, bool flg)
	{
		string slotName = go.transform.parent.name;
		int index = int.Parse(slotName.Substring(9, slotName.Length - 9));
		OneItemDragEvent itemDrag = (OneItemDragEvent)(index < pageTotal ? itemList[index] : tempUIList[index % pageTotal]);
		
		if(!itemDrag.GetItemData().isHaveItem)
		{
			return;
		}
	}
	
	private void OnHoverItem(GameObject go, bool state)
	{
		OneItemDragEvent itemDrag = go.GetComponent<OneItemDragEvent>();
		// Records the hovered slot before the empty check, so ShowItemInPage can re-hover it after
		// scrolling.
		currItemDragData = itemDrag;
		if(!itemDrag.GetItemData().isHaveItem)
		{
			return;
		}
		
			BodyPart currBody = itemDrag.GetItemData().mBodyPart;
		
		
		// Compares against the equipment of UIRoleHeadList.currHeroID, not actorID. With no
		// equipment, a single tooltip is shown.
		Hashtable currInfoList = Main.actorMgr.GetEquip(UIRoleHeadList.currHeroID);
			
		if(currInfoList == null || currInfoList.Count <= 0)
		{
			BagItemTipManage.OnHoverItem(state, itemDrag, null, 0, 0, 0, isScrollMouse);
			isScrollMouse = false;
			return;
		}
		
		bool isHave = false;
		foreach (DictionaryEntry item in currInfoList)
        {
			ItemInfo itemInfo = (ItemInfo)item.Value;
			if(itemInfo.eBodyPart == currBody && currBody != BodyPart.None)
			{
				isHave = true;
				break;
			}
		}	
		// When the hero has something equipped in the same body part, the tooltip is shown with
		// the matching equip slot for comparison. Otherwise the item shows alone.
		if(isHave)
		{
			for(int i = 0; i < arrEquipList.Count; i++)
			{
				UIEquip uiEquip = (UIEquip)arrEquipList[i];
				if(uiEquip.slot.chooseItemType == currBody)
				{
					BagItemTipManage.OnHoverItem(state, uiEquip.slot, itemDrag, 0, 0, 0, isScrollMouse);
					break;
				}
			}
		}
		else
		{
			BagItemTipManage.OnHoverItem(state, itemDrag, null, 0, 0, 0, isScrollMouse);
		}
		// The scroll flag applies to one hover only.
		isScrollMouse = false;
	}
}
