/*
 * Checks the bag, money, saves, shop, treasure boxes, drop bags, revival and quest item steps in
 * the first scene of a new game. The constructor boots to the menu, starts a game, waits three
 * seconds, then takes the item manager and the hero, and reads the prompt and pick-up window out
 * of FightUIInterface's non-public fields by reflection. Tests drive the UI as a player would,
 * through SendMessage, UIEventListener handlers and key presses, and several first call
 * PutOffQuest so the opening talk is out of the way. Prompt reads the last message shown, which
 * tests compare with localized keys.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Items, in the first scene of a new game, through the host's windows.
public class ItemsTests : HostTest
{
	Actor hero;
	ItemManager items;
	/// <summary>
	/// Read by reflection from the hub's private timeText field; Prompt reads its mTexts.
	/// </summary>
	ShowTimeLabelPrompt prompt;
	PickUpItemWindow pickWnd;

	public ItemsTests()
	{
		BootToMenu();
		GameObject.Find("EnterGameButtonPanel").GetComponent<MainMenu>().EnterStartGame();
		Run(3f);
		items = Main.itemMgr;
		hero = Main.actorMgr.GetMajor();
		FightUIInterface hub = FightUIInterface.uiInterface;
		prompt = (ShowTimeLabelPrompt)GetField(hub, "timeText");
		pickWnd = (PickUpItemWindow)GetField(hub, "pickupItemWnd");
	}

	/// <summary>
	/// Only non-public fields match, so GetField finds nothing public and fails on a missing name.
	/// </summary>
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;
	static object GetField(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }

	static Transform UI(string path) { return GameObject.Find("UI Root").transform.Find(path); }

	static void NoErrors()
	{
		Assert.True(UnityHost.Errors.Count == 0, string.Join("\n", UnityHost.Errors));
	}

	string Prompt() { return (string)GetField(prompt, "mTexts"); }

	[Fact]
	public void BagStacksOneEntryPerIdDropsOnlyWhatIsHeldAndBoundsSilver()
	{
		// Stacks of one id merge (3 + 2 = 5), and the unknown id 99999 adds nothing.
		items.ObtainItem(2001, 3);
		items.ObtainItem(2001, 2);
		items.ObtainItem(99999, 1);
		Assert.Single(items.GetAllItems());
		Item med = items.GetItem(2001);
		Assert.Equal(5, med.nNum);
		// Dropping more than is held fails and changes nothing; dropping all removes the entry.
		Assert.False(items.DropItem(2001, 6));
		Assert.Equal(5, med.nNum);
		Assert.True(items.DropItem(2001, 5));
		Assert.Null(items.GetItem(2001));
		Assert.False(items.DropItem(99999, 1));
		// silver: no overspend, capped at the top
		Assert.True(items.ChangeMoney(100));
		// Money may not go negative: spending 101 of 100 is refused.
		Assert.False(items.ChangeMoney(-101));
		Assert.Equal(100, items.GetMoney());
		// 100 + 999,999,990 would pass the cap, so money stops at 999,999,999.
		Assert.True(items.ChangeMoney(999999990));
		Assert.Equal(999999999, items.GetMoney());
	}

	[Fact]
	public void SaveKeepsStacksAndSilverWhileTheServerListsRebuildPrizes()
	{
		items.ObtainItem(1102, 2);
		items.ChangeMoney(350);
		items.ReceiveRealItems(new ArrayList { new RealItemInfo { nID = 70002, nNum = 1, strName = "old" } });
		// EnterScene is what puts the server's prize items into the bag.
		items.EnterScene();
		Assert.Equal(ItemType.RealItem, items.GetItem(70002).eType);

		ItemArchive saved = items.GetItemData();
		// The save holds only 1102; the prize 70002 is not saved, and loading the save drops it.
		Assert.Single(saved.itemList);
		items.LoadArchive(saved);
		Assert.Equal(2, items.GetItem(1102).nNum);
		Assert.Equal(350, items.GetMoney());
		Assert.Null(items.GetItem(70002));

		// a prize the server no longer lists leaves the bag, even when its id is on the mail list
		items.EnterScene();
		// A mail item with the same id puts 70002 back, until the next list from the server omits
		// it.
		items.ReceiveMailItems(new ArrayList { new MailItemInfo { nID = 70002, nNum = 1 } });
		Assert.NotNull(items.GetItem(70002));
		items.ReceiveRealItems(new ArrayList { new RealItemInfo { nID = 70001, nNum = 3, strName = "new" } });
		Assert.Null(items.GetItem(70002));
		Assert.Equal(3, items.GetItem(70001).nNum);
	}

	// a click on the bag's tab N, as its button tells the window and the tab row
	static void Tab(int n)
	{
		GameObject tab = UI("BagPanel/ArmButtonList/Button" + n).gameObject;
		// Both the bag window and the tab row get the message, as a real tab click delivers it.
		UI("BagPanel").gameObject.SendMessage("OnChangeItemList", tab, SendMessageOptions.DontRequireReceiver);
		tab.transform.parent.gameObject.SendMessage("OnChangeItemList", tab, SendMessageOptions.DontRequireReceiver);
	}

	[Fact]
	public void BagTabsShowOnlyTheirItemTypes()
	{
		PutOffQuest();
		items.ObtainItem(2001, 12);
		items.ObtainItem(1102, 1);
		items.ObtainItem(7001, 1);
		Transform table = UI("BagPanel/ItemList/ItemPanel/ItemsTable");
		GameUIItemDate slot0 = table.Find("ItemSlots0/OnlyCanBox").GetComponent<OneItemDragEvent>().GetItemData();
		// the item atlas holds the armour's icon and the fallback
		foreach (string n in new[] { "1102", "1150" }) slot0.iconSp.atlas.spriteList.Add(new UIAtlas.Sprite { name = n });
		// The bag opens on the armour tab, where 1102 alone fills slot 0.
		Press(KeyCode.F2);
		Assert.Equal(1102, slot0.itemID);
		Assert.Equal("1102", slot0.iconSp.spriteName);
		// the armour's tip names its stat in the game's language
		BagItemTipManage.OnHoverItem(true, slot0.itemdragObj);
		Assert.Contains("[00ff00]" + Localization.Localize("ItemInfo-WuLiFangYu") + " +20[-]", GameObject.Find("BagItemTip").transform.Find("OneTip0/NeedLevelLabel").GetComponent<UILabel>().text);
		BagItemTipManage.OnHoverItem(false, slot0.itemdragObj);
		// An empty slot hides its icon.
		Assert.False(table.Find("ItemSlots1/OnlyCanBox").GetComponent<OneItemDragEvent>().GetItemData().iconSp.enabled);
		// Tab 1 lists medicine, with all 12 of 2001 in one slot.
		Tab(1);
		Assert.True(slot0.itemID == 2001 && slot0.itemNum == 12);
		Tab(4);
		Assert.Equal(7001, slot0.itemID);
		// no icon of its own in the atlas: the fallback
		Assert.Equal("1150", slot0.iconSp.spriteName);

		// a skill book's tip names its hero (white: the hero shown) and, without a cooldown, no time
		items.ObtainItem(5101, 1);
		Tab(3);
		BagItemTipManage.OnHoverItem(true, slot0.itemdragObj);
		Assert.Equal("[ffffff]" + Localization.Localize("BagItemTipManage-only") + Localization.Localize("UIActorList-YeLvLi") + "[-]\n",
			GameObject.Find("BagItemTip").transform.Find("OneTip2/NeedLevelLabel").GetComponent<UILabel>().text);
		NoErrors();
	}

	[Fact]
	public void MedicineHealsThenWaitsForItsCooldown()
	{
		// The UI state here keeps the game's normal input out of the item calls.
		Main.stateMgr.setCurrState(GameStateManager.GameState.UI);
		items.ObtainItem(2001, 2);
		hero.attrCtrl.ChangeAttribute(AttributeType.HP, -300, true);
		// Healing is 200 scaled by ZhiLiaoXiaoGuo percent; at 100 that is 200, so HP goes from 200
		// to 400.
		int cure = 200 * hero.attrCtrl.GetAttribute(AttributeType.ZhiLiaoXiaoGuo) / 100;
		Assert.True(Main.actorMgr.UseItem(10100, 2001));
		// Healing never raises HP past the 500 maximum.
		Assert.Equal(System.Math.Min(500, 200 + cure), hero.attrCtrl.GetAttribute(AttributeType.HP));
		Assert.Equal(1, items.GetItem(2001).nNum);
		// The second dose is refused while cooling and shows the "cannot use" prompt.
		Assert.False(Main.actorMgr.UseItem(10100, 2001));
		Assert.Equal(Localization.Localize("GameTip-bunengshiyongItem"), Prompt());
		// 5.2 s outlasts the cooldown, and the last dose empties the stack.
		Run(5.2f);
		Assert.True(Main.actorMgr.UseItem(10100, 2001));
		Assert.Null(items.GetItem(2001));
	}

	[Fact]
	public void EquipGoesByBodyPartActorAndSexAndTheOldPieceReturns()
	{
		Main.stateMgr.setCurrState(GameStateManager.GameState.UI);
		items.ObtainItem(1102, 1);
		items.ObtainItem(1105, 1);
		items.ObtainItem(1002, 1);
		Assert.True(Main.actorMgr.UseItem(10100, 1102));
		// The armour goes to the HuJia part and leaves the bag.
		Assert.Equal(1102, ((ItemInfo)Main.actorMgr.GetEquip(10100)[BodyPart.HuJia]).nID);
		Assert.Null(items.GetItem(1102));
		// a woman's ring and another hero's blade stay in the bag
		Assert.False(Main.actorMgr.UseItem(10100, 1105));
		Assert.Equal(Localization.Localize("GameTip-wowufashiyong"), Prompt());
		Assert.False(Main.actorMgr.UseItem(10100, 1002));
		Assert.Equal(1, items.GetItem(1002).nNum);
		items.ObtainItem(1001, 1);
		// The count stays at 1 because the piece taken off has the same id and goes back to the
		// bag.
		Assert.True(Main.actorMgr.UseItem(10100, 1001));
		Assert.Equal(1, items.GetItem(1001).nNum);
	}

	static void Click(Component c, string path)
	{
		GameObject b = c.transform.Find(path).gameObject;
		UIEventListener.Get(b).onClick(b);
	}

	static void DoubleClick(Transform list, string slot)
	{
		GameObject icon = list.Find(slot + "/ItemIconUI").gameObject;
		UIEventListener.Get(icon).onDoubleClick(icon);
	}

	// the general store that the first level shows
	static Actor Merchant() { return (Actor)Assert.Single(Main.actorMgr.GetActorsFromID(40100)); }

	[Fact]
	public void ShopSellsForSilverThroughTheQuantityPickerAndBuysBack()
	{
		PutOffQuest();
		items.ChangeMoney(1000);
		items.ObtainItem(7201, 3);
		// the level's general store, clicked: his second button
		Merchant().inputCtrl.LeftClicked();
		Run(0.5f);
		Click(UI("ShopBossWnd"), "BtnGridListObj/Button1");
		Transform stock = UI("NpcShopPanel/TopAnchor/BuyItemUI/ItemListUI");
		Transform sell = UI("NpcShopPanel/Right/BagItemUI/ItemListUI");
		Transform alerts = ShopAlertManage.myShopAlert.transform;
		Transform buyAlert = alerts.Find("ShopBuyAlert");
		Assert.Equal(40100, ShopWindow.nShopNpcID);
		// An unknown NPC has an empty stock list, not null.
		Assert.Empty(Main.shopMgr.GetShopItemList(99999));
		// the lone bag item shows in the first slot only
		Assert.Equal(GameData.GetItemName("金疮药"), stock.Find("ShopSlot000/ItemNameLabel").GetComponent<UILabel>().text);
		Assert.True(sell.Find("ShopSlot000").gameObject.activeSelf);
		Assert.False(sell.Find("ShopSlot001").gameObject.activeSelf);
		Assert.Equal("1", UI("NpcShopPanel/Money/YinLabel").GetComponent<UILabel>().text);
		// the stock's nine goods page a row at a time by the wheel and the arrow, each page with its bar
		GameObject first = stock.Find("ShopSlot000/ItemIconUI").gameObject, upArrow = UI("NpcShopPanel/TopAnchor/BuyItemUI/TopImageButton").gameObject;
		Run(1f);
		// Scrolling down moves the stock to the row starting with 2002 and the bar to 0.25; the up
		// arrow returns to 2001 and 0.
		foreach (int row in new[] { 2002, 2001, 2002, 2001 })
		{
			if (row == 2002)
				first.SendMessage("OnScroll", -0.1f, SendMessageOptions.DontRequireReceiver);
			else
				upArrow.transform.parent.gameObject.SendMessage("OnClickChangeLine", upArrow, SendMessageOptions.DontRequireReceiver);
			UnityHost.RunFrame();
			Assert.Equal(row, first.GetComponent<OneItemDragEvent>().GetItemData().itemID);
			Assert.Equal(row == 2002 ? 0.25f : 0f, UI("NpcShopPanel/TopAnchor/BuyItemUI/DragBar/BagScrollBar").GetComponent<CustomScrollBar>().scrollValue);
		}

		// a double-click on the stock's first slot: the quantity picker
		Assert.Equal(50, stock.Find("ShopSlot000/ItemIconUI").GetComponent<OneItemDragEvent>().GetItemData().itemPrice);
		DoubleClick(stock, "ShopSlot000");
		Assert.Equal(1, OneShopAlert.itemNumber);
		UISlider slider = buyAlert.Find("NumSlider").GetComponent<UISlider>();
		UILabel total = buyAlert.Find("GlodContainer/TongLabel").GetComponent<UILabel>();
		// At the slider's end the picker reaches 99; the total turns red when it costs more than
		// the 1000 held.
		slider.sliderValue = 1f;
		Assert.Equal(99, OneShopAlert.itemNumber);
		Assert.Equal("[ff0000]950[-]", total.text);
		slider.sliderValue = 0f;
		// From the slider's start, two presses of the add button make 3, so the total reads 150 in
		// white.
		Click(buyAlert, "AddButton");
		Click(buyAlert, "AddButton");
		Assert.Equal("[ffffff]150[-]", total.text);
		// 1000 − 150 = 850, and three 2001 arrive, filling a second sell slot.
		Click(buyAlert, "BuyButton");
		Assert.False(buyAlert.gameObject.activeSelf);
		Assert.Equal(850, items.GetMoney());
		Assert.Equal(3, items.GetItem(2001).nNum);
		Assert.True(sell.Find("ShopSlot001").gameObject.activeSelf);
		// a second good
		DoubleClick(stock, "ShopSlot001");
		Click(buyAlert, "BuyButton");
		Assert.Equal(1, items.GetItem(2002).nNum);
		int money = items.GetMoney();

		// the fish sells at half its price; the dialog starts at all that is held
		Transform fish = null;
		foreach (Transform slot in sell)
			if (slot.Find("ItemIconUI").GetComponent<OneItemDragEvent>().GetItemData().itemID == 7201)
				fish = slot;
		// The fish's sell slot is found by id, since its position depends on bag order.
		DoubleClick(sell, fish.name);
		// The sell dialog starts at everything held, 3.
		Assert.Equal(3, OneShopAlert.itemNumber);
		Transform sellAlert = alerts.Find("ShopSellAlert");
		Click(sellAlert, "CutButton");
		Click(sellAlert, "BuyButton");
		// Selling 2 brings in 40, so 20 each, and one fish is left.
		Assert.Equal(money + 40, items.GetMoney());
		Assert.Equal(1, items.GetItem(7201).nNum);

		// a full stack opens no dialog
		items.ObtainItem(3001, 99);
		// With 99 already held the buy dialog stays closed and the "bag full" prompt shows.
		ShopAlertManage.myShopAlert.SetBuyAlert(3001, "3001", 0, 20, "飞镖", false);
		Assert.False(buyAlert.gameObject.activeSelf);
		Assert.Equal(Localization.Localize("ShopAlertManage-ItemFull"), Prompt());
		// too dear: nothing changes
		items.ChangeMoney(-items.GetMoney());
		DoubleClick(stock, "ShopSlot001");
		Click(buyAlert, "BuyButton");
		Assert.Equal(1, items.GetItem(2002).nNum);
		Assert.Equal(Localization.Localize("GameTip-yinliangBuZu"), Prompt());
		FightUIInterface.uiInterface.CloseShopWindow();
		Assert.False(UI("NpcShopPanel").gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TreasureBoxRollsMoneyInTheTableRangeAndGivesItsLoot()
	{
		GameObject boxObj = new GameObject("Box");
		boxObj.AddComponent<Animation>();
		boxObj.transform.position = hero.moveCtrl.GetPosition() + new Vector3(0f, 0f, 1f);
		HandleTreasureBox box = boxObj.AddComponent<HandleTreasureBox>();
		box.id = 1;
		box.Init();
		// Each of 300 clicks checks that the money rolled stays within 10 to 50.
		for (int i = 0; i < 300; i++)
		{
			box.mouseDown();
			Assert.InRange((int)GetField(box, "money"), 10, 50);
		}
		// One frame opens the pick-up window; its loot holds money first, then 2001.
		UnityHost.RunFrame();
		Assert.True(box.isOpen && pickWnd.gameObject.activeSelf);
		ArrayList loot = (ArrayList)GetField(box, "boxitems");
		int money = int.Parse((string)((ArrayList)loot[0])[1]);
		Assert.Equal("2001", ((ArrayList)loot[1])[0]);
		// the loot must be taken: no close button
		Assert.False(pickWnd.transform.Find("CloseBtn").gameObject.activeSelf);
		// Taking all adds the rolled money and two 2001, and returns the game to normal play.
		pickWnd.SurePickUpItem(pickWnd.gameObject);
		Assert.Equal(money, items.GetMoney());
		Assert.Equal(2, items.GetItem(2001).nNum);
		Assert.Equal(GameStateManager.GameState.Normal, Main.stateMgr.getCurrState());
		// looted: it stays open
		box.mouseDown();
		Run(3f);
		Assert.True(box.isOpen && !pickWnd.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void DropBagOfAnEnemyIsPickedUpWhenTheHeroWalksUp()
	{
		PutOffQuest();
		// Actor 10100 is not an enemy, so it gets no drop bag.
		Assert.Null(Main.dropItemMgr.CreateDropBag(10100, Vector3.zero));
		Vector3 at = hero.moveCtrl.GetPosition() + new Vector3(0f, 0f, 8f);
		DropBag bag = Main.dropItemMgr.CreateDropBag(30200, at);
		// Actor 30200 drops 100 to 200 money and two items.
		Assert.True(bag.nMoney >= 100 && bag.nMoney <= 200 && bag.arrDropItem.Count == 2);
		Assert.Equal(ActorManager.s_ItemLayerMask.value, 1 << bag.obj.layer);

		bag.obj.GetComponent<DropItem>().LeftClicked();
		// Eight units away the click does not open the window; the hero walks up first.
		Assert.False(pickWnd.gameObject.activeSelf);
		Run(6f);
		Assert.True(pickWnd.gameObject.activeSelf);
		// The third pick-up entry is shown, and the second lists 1102.
		Assert.True(pickWnd.transform.Find("ItemListGrid/OnePickUpItem2").gameObject.activeSelf);
		Assert.Equal(GameData.GetItemName(Main.dataMgr.itemData.GetItemInfo(1102).szName) + " * 1", pickWnd.transform.Find("ItemListGrid/OnePickUpItem1/ItemUI/ItemName").GetComponent<UILabel>().text);
		// Space takes all
		Press(KeyCode.Space);
		Assert.Equal(bag.nMoney, items.GetMoney());
		Assert.Equal(1, items.GetItem(1102).nNum);
		Assert.Equal(2, items.GetItem(2001).nNum);
		// Unity reports the destroyed object as null only after the frame.
		UnityHost.RunFrame();
		Assert.True(bag.obj == null);
		// picked once only
		Main.dropItemMgr.PickDropBag(bag);
		Assert.Equal(2, items.GetItem(2001).nNum);
	}

	[Fact]
	public void DeathWindowLoadsOrRevivesWithItem4443()
	{
		hero.attrCtrl.ChangeAttribute(AttributeType.HP, -99999, true);
		// 1.5 s lets the death window appear.
		Run(1.5f);
		// its load button opens the load window in its place; closed, the death window is back
		GameObject load = GameObject.Find("RoleDeadWindow/DeadGrid/Image Button0");
		UIEventListener.Get(load).onClick(load);
		Assert.True(UI("ReadPanel").gameObject.activeSelf && !UI("RoleDeadWindow").gameObject.activeSelf);
		// Closing the load window brings the death window back.
		FightUIInterface.uiInterface.CloseReadWindow();
		Run(1.5f);
		GameObject relive = GameObject.Find("RoleDeadWindow/DeadGrid/Image Button1");
		// Without 4443 the revive button does nothing and the hero stays dead.
		UIEventListener.Get(relive).onClick(relive);
		Assert.True(hero.stateCtrl.IsDead());
		items.ObtainItem(4443, 1);
		// With 4443 the hero revives at full HP, the item is used, and the window closes.
		UIEventListener.Get(relive).onClick(relive);
		Assert.False(hero.stateCtrl.IsDead());
		Assert.Equal(hero.attrCtrl.GetAttribute(AttributeType.MaxHP), hero.attrCtrl.GetAttribute(AttributeType.HP));
		Assert.Null(items.GetItem(4443));
		Assert.False(relive.activeInHierarchy);
		NoErrors();
	}

	// the new game's quest put off (its second option)
	static void PutOffQuest()
	{
		// Four seconds let the opening talk reach its options; the second one puts the quest off.
		Run(4f);
		GameObject later = GameObject.Find("TalkPanel/TalkOption/TalkOpt1/NormalBG");
		UIEventListener.Get(later).onClick(later);
		Assert.False(Main.taskMgr.taskStatus);
	}

	static MainTaskNode Goods(string id, SetGoodsType t, string goods, string n, string next)
	{
		// nextid and firstid lead to the next step, and secondid "5" is the branch taken when the
		// items are lacking.
		return new MainTaskNode { id = id, nodeType = TaskNodeType.Goods, goodstype = t, goodsid = goods, goodsnum = n, nextid = next, firstid = next, secondid = "5" };
	}

	static void AddTask(string id, params MainTaskNode[] nodes)
	{
		// The part's id is the big id plus "1", so "901" gives the "901-9011" key used below.
		BigTaskData big = new BigTaskData { id = id, posnum = 2 };
		big.allParts.Add(new MainTaskData { id = id + "1" });
		big.allParts[0].nodeList.AddRange(nodes);
		Main.taskMgr.AddTaskChain(new List<BigTaskData> { big });
	}

	[Fact]
	public void BagEquipsByDoubleClickAndAnItemDraggedToTheBarIsUsedByItsKey()
	{
		PutOffQuest();
		items.ObtainItem(2001, 2);
		items.ObtainItem(1102, 1);
		Press(KeyCode.F2);
		GameObject from = UI("BagPanel/ItemList/ItemPanel/ItemsTable/ItemSlots0/OnlyCanBox").gameObject;
		// A double-click on slot 0 equips the armour, which then shows in the equipment slot.
		from.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
		Assert.Equal(1102, ((ItemInfo)Main.actorMgr.GetEquip(10100)[BodyPart.HuJia]).nID);
		Assert.Equal(1102, UI("BagPanel/EquipUI/OnlyArm2").GetComponent<OneItemDragEvent>().GetItemData().itemID);
		Tab(1);
		GameObject to = UI("MainPanel/MajorInfo/ItemContainer/ShortcutSlotObj3").gameObject;
		// A drag from the medicine slot dropped on the bar's fourth slot puts 2001 into shortcut
		// 3.
		from.SendMessage("OnDrag", Vector2.zero, SendMessageOptions.DontRequireReceiver);
		to.SendMessage("OnDrop", from, SendMessageOptions.DontRequireReceiver);
		Assert.Equal(2001, hero.shortcutCtrl.GetShortcutList()[3].item.nID);
		// F2 closes the bag before Alpha4 uses slot 3, which takes the stack from 2 to 1.
		Press(KeyCode.F2);
		Press(KeyCode.Alpha4);
		Assert.Equal(1, items.GetItem(2001).nNum);
		NoErrors();
	}

	// a drag from the slot let go with the pointer over the collider (none: over nothing): the drop on what is under it, then the release on the slot
	static void DragOff(GameObject from, Collider over)
	{
		from.SendMessage("OnDrag", Vector2.zero, SendMessageOptions.DontRequireReceiver);
		from.SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
		// UICamera.lastHit is set to the collider so the release sees what lies under the pointer.
		UICamera.lastHit = new RaycastHit { collider = over };
		if (over != null)
			over.gameObject.SendMessage("OnDrop", from, SendMessageOptions.DontRequireReceiver);
		from.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}

	[Fact]
	public void ABagItemLetGoWhereNothingTakesItShowsAgainInItsSlot()
	{
		PutOffQuest();
		items.ObtainItem(1102, 1);
		items.ObtainItem(2001, 2);
		items.ObtainItem(2002, 1);
		Press(KeyCode.F2);
		Transform table = UI("BagPanel/ItemList/ItemPanel/ItemsTable");
		OneItemDragEvent slot0 = table.Find("ItemSlots0/OnlyCanBox").GetComponent<OneItemDragEvent>();
		// the armour over the bag's background, then each potion over nothing and onto the other (the same icon)
		DragOff(slot0.gameObject, table.GetComponent<Collider>());
		Assert.True(slot0.GetItemData().iconSp.enabled);
		Tab(1);
		DragOff(slot0.gameObject, null);
		Assert.True(slot0.GetItemData().iconSp.enabled);
		// After the release the drag state is cleared.
		Assert.NotEqual(UIDragMouseState.MouseDrag, OneItemDragEvent.mouseState);
		DragOff(slot0.gameObject, table.Find("ItemSlots1/OnlyCanBox").GetComponent<Collider>());
		Assert.True(slot0.GetItemData().iconSp.enabled);
		Press(KeyCode.F2);
		Assert.False(UI("BagPanel").gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TaskAtAShopNpcTakesItsItemGivesSilverAndBranchesOnLack()
	{
		PutOffQuest();
		// The fish is handed in and 1500 silver paid; 2001 is lacking, so the chain branches to
		// step 5, taking 500 and leaving 1000, and step 4's 3001 is never given.
		AddTask("901", Goods("1", SetGoodsType.DeductGoods, "7201", "1", "2"), Goods("2", SetGoodsType.GetGoods, "-1", "1500", "3"),
			Goods("3", SetGoodsType.DeductGoods, "2001", "1", "4"), Goods("4", SetGoodsType.GetGoods, "3001", "9", ""),
			Goods("5", SetGoodsType.DeductGoods, "-1", "-500", "6"), Goods("6", SetGoodsType.UseGood, "2001", "2", ""));
		items.ObtainItem(7201, 1);
		// The merchant gets a trigger for task part "901-9011", which adds the hand-in button.
		Merchant().GetObject().AddComponent<ActorTriggerTask>().taskid.Add("901-9011");
		Merchant().inputCtrl.LeftClicked();
		Run(0.5f);
		GameObject handIn = GameObject.Find("ShopBossWnd/BtnGridListObj/Button0");
		UIEventListener.Get(handIn).onClick(handIn);
		Assert.Null(items.GetItem(7201));
		Assert.Equal(1000, items.GetMoney());
		Assert.Null(items.GetItem(3001));
		Assert.Equal(1, items.GetItem(2001).nNum);
		// Once the task is finished, its button is hidden.
		Assert.True(Main.taskMgr.CheckFinishTask("901", "9011") && !handIn.activeInHierarchy);
	}
}
