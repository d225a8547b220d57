using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The item jobs (issue 4), in the first scene of a new game; windows are built with the children they bind.
public class ItemsTests : HostTest
{
	Actor hero;
	ItemManager items;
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
		Bag();
		Tips();
		pickWnd = PickWindow();
		SetField(hub, "pickupItemWnd", pickWnd);
	}

	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;
	static void SetField(object o, string name, object v) { o.GetType().GetField(name, Any).SetValue(o, v); }
	static object GetField(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }

	// The object at path below parent (made when absent), with a T on it
	static T Add<T>(GameObject parent, string path) where T : Component
	{
		Transform t = parent == null ? null : parent.transform;
		foreach (string part in path.Split('/'))
		{
			if (part.Length == 0) continue;
			Transform c = t == null ? null : t.Find(part);
			if (c == null) { c = new GameObject(part).transform; c.parent = t; }
			t = c;
		}
		T comp = t.GetComponent<T>();
		return comp != null ? comp : t.gameObject.AddComponent<T>();
	}

	static UIShowGameGlod Glod(GameObject parent, string path)
	{
		UIShowGameGlod g = Add<UIShowGameGlod>(parent, path);
		g.yinyuanLa = Add<UILabel>(g.gameObject, "YinLabel"); g.tongLa = Add<UILabel>(g.gameObject, "TongLabel");
		g.yinyuanSp = Add<UISprite>(g.gameObject, "YinSprite"); g.tongSp = Add<UISprite>(g.gameObject, "TongSprite");
		return g;
	}

	static void Numbers(GameObject parent, string path)
	{
		Add<UISprite>(parent, path + "/ImgNum0"); Add<UISprite>(parent, path + "/ImgNum1");
		Add<ImageNumberSet>(parent, path);
	}

	static void ScrollBar(GameObject parent)
	{
		Add<CustomScrollBar>(parent, "DragBar/BagScrollBar");
		Add<ScrollBarReceiveEvent>(parent, "DragBar/BagScrollBar");
	}

	BagItemManage bag;

	// A bag of five slots whose icon atlas holds the medicine and armour icons
	void Bag()
	{
		GameObject go = new GameObject("ItemList");
		ScrollBar(go);
		UIAtlas atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
		foreach (string n in new[] { "2001", "1102", "1150" }) atlas.spriteList.Add(new UIAtlas.Sprite { name = n });
		for (int i = 0; i < 5; i++)
		{
			GameObject slot = Add<TweenPosition>(go, "ItemPanel/ItemsTable/ItemSlots" + i).gameObject;
			Add<UISprite>(slot, "OnlyCanBox/ItemSprite").atlas = atlas;
			Add<OneItemDragEvent>(slot, "OnlyCanBox");
			Numbers(slot, "ItemNumberGrid");
		}
		bag = go.AddComponent<BagItemManage>();
		bag.InitAwake(null);
	}

	GameObject tip;

	void Tips()
	{
		tip = new GameObject("ItemTip");
		for (int i = 0; i < 3; i++)
		{
			foreach (string n in new[] { "ItemNameUI", "YiZhuangBeiLabel", "HurtAttributeLabel", "NeedLevelLabel", "JianTypeLabel", "ItemMessageLabel" })
				Add<UILabel>(tip, "OneTip" + i + "/" + n);
			Add<UISprite>(tip, "OneTip" + i + "/ItemUI/ItemSprite");
		}
		Add<UISprite>(tip, "OneTip0/BGSprite"); Add<UISprite>(tip, "OneTip2/BGSprite");
		tip.AddComponent<BagItemTipManage>();
	}

	static PickUpItemWindow PickWindow()
	{
		GameObject go = new GameObject("PickUpItemPrompt");
		ScrollBar(go);
		Add<BoxCollider>(go, "BGSprite"); Add<UISprite>(go, "CloseBtn");
		for (int i = 0; i < 3; i++)
		{
			string row = "ItemListGrid/OnePickUpItem" + i;
			Add<UILabel>(go, row + "/ItemUI/ItemName"); Add<UISprite>(go, row + "/ItemUI/ItemIcon");
			Glod(go, row + "/GlodContainer");
		}
		PickUpItemWindow w = go.AddComponent<PickUpItemWindow>();
		w.InitAwake();
		return w;
	}

	string Prompt() { return (string)GetField(prompt, "mTexts"); }

	[Fact]
	public void BagStacksOneEntryPerIdDropsOnlyWhatIsHeldAndBoundsSilver()
	{
		items.ObtainItem(2001, 3);
		items.ObtainItem(2001, 2);
		items.ObtainItem(99999, 1);
		Assert.Single(items.GetAllItems());
		Item med = items.GetItem(2001);
		Assert.Equal(5, med.nNum);
		Assert.False(items.DropItem(2001, 6));
		Assert.Equal(5, med.nNum);
		Assert.True(items.DropItem(2001, 5));
		Assert.Null(items.GetItem(2001));
		Assert.False(items.DropItem(99999, 1));
		// silver: no overspend, capped at the top
		Assert.True(items.ChangeMoney(100));
		Assert.False(items.ChangeMoney(-101));
		Assert.Equal(100, items.GetMoney());
		Assert.True(items.ChangeMoney(999999990));
		Assert.Equal(999999999, items.GetMoney());
	}

	[Fact]
	public void SaveKeepsStacksAndSilverWhileTheServerListsRebuildPrizes()
	{
		items.ObtainItem(1102, 2);
		items.ChangeMoney(350);
		items.ReceiveRealItems(new ArrayList { new RealItemInfo { nID = 70002, nNum = 1, strName = "old" } });
		items.EnterScene();
		Assert.Equal(ItemType.RealItem, items.GetItem(70002).eType);

		ItemArchive saved = items.GetItemData();
		Assert.Single(saved.itemList);
		items.LoadArchive(saved);
		Assert.Equal(2, items.GetItem(1102).nNum);
		Assert.Equal(350, items.GetMoney());
		Assert.Null(items.GetItem(70002));

		// a prize the server no longer lists leaves the bag, even when its id is on the mail list
		items.EnterScene();
		items.ReceiveMailItems(new ArrayList { new MailItemInfo { nID = 70002, nNum = 1 } });
		Assert.NotNull(items.GetItem(70002));
		items.ReceiveRealItems(new ArrayList { new RealItemInfo { nID = 70001, nNum = 3, strName = "new" } });
		Assert.Null(items.GetItem(70002));
		Assert.Equal(3, items.GetItem(70001).nNum);
	}

	[Fact]
	public void BagTabsShowOnlyTheirItemTypes()
	{
		items.ObtainItem(2001, 12);
		items.ObtainItem(1102, 1);
		items.ObtainItem(7001, 1);
		RoleStatus status = Main.actorMgr.GetMajorMinorStatus(10100);
		bag.Display(status, 0, "bag");
		Transform table = bag.transform.Find("ItemPanel/ItemsTable");
		GameUIItemDate slot0 = table.Find("ItemSlots0/OnlyCanBox").GetComponent<OneItemDragEvent>().GetItemData();
		Assert.Equal(1102, slot0.itemID);
		Assert.Equal("1102", slot0.iconSp.spriteName);
		Assert.False(table.Find("ItemSlots1/OnlyCanBox").GetComponent<OneItemDragEvent>().GetItemData().iconSp.enabled);
		bag.Display(status, 1, "bag");
		Assert.True(slot0.itemID == 2001 && slot0.itemNum == 12);
		bag.Display(status, 4, "bag");
		Assert.Equal(7001, slot0.itemID);
		// no icon of its own in the atlas: the fallback
		Assert.Equal("1150", slot0.iconSp.spriteName);

		// a skill book's tip names its hero and, without a cooldown, no time
		items.ObtainItem(5101, 1);
		bag.Display(status, 3, "bag");
		BagItemTipManage.OnHoverItem(true, slot0.itemdragObj);
		Assert.Equal("[ff0000]" + Localization.Localize("BagItemTipManage-only") + Localization.Localize("UIActorList-YeLvLi") + "[-]\n",
			tip.transform.Find("OneTip2/NeedLevelLabel").GetComponent<UILabel>().text);
	}

	[Fact]
	public void MedicineHealsThenWaitsForItsCooldown()
	{
		Main.stateMgr.setCurrState(GameStateManager.GameState.UI);
		items.ObtainItem(2001, 2);
		hero.attrCtrl.ChangeAttribute(AttributeType.HP, -300, true);
		int cure = 200 * hero.attrCtrl.GetAttribute(AttributeType.ZhiLiaoXiaoGuo) / 100;
		Assert.True(Main.actorMgr.UseItem(10100, 2001));
		Assert.Equal(System.Math.Min(500, 200 + cure), hero.attrCtrl.GetAttribute(AttributeType.HP));
		Assert.Equal(1, items.GetItem(2001).nNum);
		Assert.False(Main.actorMgr.UseItem(10100, 2001));
		Assert.Equal(Localization.Localize("GameTip-bunengshiyongItem"), Prompt());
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
		Assert.Equal(1102, ((ItemInfo)Main.actorMgr.GetEquip(10100)[BodyPart.HuJia]).nID);
		Assert.Null(items.GetItem(1102));
		// a woman's ring and another hero's blade stay in the bag
		Assert.False(Main.actorMgr.UseItem(10100, 1105));
		Assert.Equal(Localization.Localize("GameTip-wowufashiyong"), Prompt());
		Assert.False(Main.actorMgr.UseItem(10100, 1002));
		Assert.Equal(1, items.GetItem(1002).nNum);
		items.ObtainItem(1001, 1);
		Assert.True(Main.actorMgr.UseItem(10100, 1001));
		Assert.Equal(1, items.GetItem(1001).nNum);
	}

	static OneShopAlert Alert(GameObject parent, string name)
	{
		GameObject a = Add<Transform>(parent, name).gameObject;
		foreach (string n in new[] { "BuyButton/Label", "CloseBtn/Label", "BuyLabel", "ItemNameLabel", "NumLabel" }) Add<UILabel>(a, n);
		Add<UISprite>(a, "ItemIconUI/ItemSprite"); Add<UISlider>(a, "NumSlider");
		Add<UISprite>(a, "AddButton"); Add<UISprite>(a, "CutButton");
		Glod(a, "GlodContainer");
		return a.AddComponent<OneShopAlert>();
	}

	static ShopItemManage ShopList(GameObject parent, string path)
	{
		GameObject list = Add<Transform>(parent, path).gameObject;
		ScrollBar(list);
		for (int i = 0; i < 5; i++)
		{
			GameObject slot = Add<Transform>(list, "ItemListUI/ShopSlot00" + i).gameObject;
			Add<UISprite>(slot, "ItemIconUI/ItemSprite"); Add<OneItemDragEvent>(slot, "ItemIconUI");
			Numbers(slot, "ItemIconUI/ItemNumberGrid"); Add<UISprite>(slot, "ItemIconUI/BianKuangSprite");
			Add<UILabel>(slot, "ItemNameLabel"); Add<UILabel>(slot, "ItemType");
			Glod(slot, "GlodContainer");
		}
		return list.AddComponent<ShopItemManage>();
	}

	static void Click(Component c, string path)
	{
		GameObject b = c.transform.Find(path).gameObject;
		UIEventListener.Get(b).onClick(b);
	}

	[Fact]
	public void ShopSellsForSilverThroughTheQuantityPickerAndBuysBack()
	{
		GameObject panel = new GameObject("NpcShopPanel");
		Transform stock = ShopList(panel, "TopAnchor/BuyItemUI").transform.Find("ItemListUI");
		Transform sell = ShopList(panel, "Right/BagItemUI").transform.Find("ItemListUI");
		Add<MouseDragModelRotation>(panel, "3DRoleModel/OrcModel/UIjiaodiquan_E");
		Add<NGUIModelInfo>(panel, "3DRoleModel");
		UIShowGameGlod money = Glod(panel, "Money");
		ShopWindow shop = panel.AddComponent<ShopWindow>();
		shop.InitAwake();
		GameObject alertObj = new GameObject("ShopAlert");
		OneShopAlert buyAlert = Alert(alertObj, "ShopBuyAlert");
		OneShopAlert sellAlert = Alert(alertObj, "ShopSellAlert");
		ShopAlertManage alerts = alertObj.AddComponent<ShopAlertManage>();

		items.ChangeMoney(1000);
		items.ObtainItem(7201, 3);
		shop.Open(40100);
		Assert.Equal(40100, ShopWindow.nShopNpcID);
		Assert.Empty(Main.shopMgr.GetShopItemList(99999));
		// the lone bag item shows in the first slot only
		Assert.Equal(GameData.GetItemName("金疮药"), stock.Find("ShopSlot000/ItemNameLabel").GetComponent<UILabel>().text);
		Assert.True(sell.Find("ShopSlot000").gameObject.activeSelf);
		Assert.False(sell.Find("ShopSlot001").gameObject.activeSelf);
		Assert.Equal("1", money.yinyuanLa.text);

		// what a double-click on the stock's first slot opens
		GameUIItemDate med = stock.Find("ShopSlot000/ItemIconUI").GetComponent<OneItemDragEvent>().GetItemData();
		Assert.Equal(50, med.itemPrice);
		alerts.SetBuyAlert(med.itemID, med.iconSp.spriteName, 99 - med.haveItemNum, med.itemPrice, med.itemName, false);
		Assert.Equal(1, OneShopAlert.itemNumber);
		UISlider slider = buyAlert.transform.Find("NumSlider").GetComponent<UISlider>();
		UILabel total = buyAlert.transform.Find("GlodContainer/TongLabel").GetComponent<UILabel>();
		slider.sliderValue = 1f;
		Assert.Equal(99, OneShopAlert.itemNumber);
		Assert.Equal("[ff0000]950[-]", total.text);
		slider.sliderValue = 0f;
		Click(buyAlert, "AddButton");
		Click(buyAlert, "AddButton");
		Assert.Equal("[ffffff]150[-]", total.text);
		Click(buyAlert, "BuyButton");
		Assert.False(buyAlert.gameObject.activeSelf);
		Assert.Equal(850, items.GetMoney());
		Assert.Equal(3, items.GetItem(2001).nNum);
		Assert.True(sell.Find("ShopSlot001").gameObject.activeSelf);

		// the fish sells at half its price; the dialog starts at all that is held
		alerts.SetSellAlert(7201, "7201", 3, 20, "鲤鱼");
		Assert.Equal(3, OneShopAlert.itemNumber);
		Click(sellAlert, "CutButton");
		Click(sellAlert, "BuyButton");
		Assert.Equal(890, items.GetMoney());
		Assert.Equal(1, items.GetItem(7201).nNum);

		// a full stack opens no dialog
		items.ObtainItem(3001, 99);
		alerts.SetBuyAlert(3001, "3001", 0, 20, "飞镖", false);
		Assert.False(buyAlert.gameObject.activeSelf);
		Assert.Equal(Localization.Localize("ShopAlertManage-ItemFull"), Prompt());
		// too dear: nothing changes
		items.ChangeMoney(-890);
		alerts.SetBuyAlert(2002, "2002", 99, 500, "大力丸", false);
		Click(buyAlert, "BuyButton");
		Assert.Null(items.GetItem(2002));
		Assert.Equal(Localization.Localize("GameTip-yinliangBuZu"), Prompt());
		shop.Close();
		Assert.False(panel.activeSelf);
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
		for (int i = 0; i < 300; i++)
		{
			box.mouseDown();
			Assert.InRange((int)GetField(box, "money"), 10, 50);
		}
		UnityHost.RunFrame();
		Assert.True(box.isOpen && pickWnd.gameObject.activeSelf);
		ArrayList loot = (ArrayList)GetField(box, "boxitems");
		int money = int.Parse((string)((ArrayList)loot[0])[1]);
		Assert.Equal("2001", ((ArrayList)loot[1])[0]);
		// the loot must be taken: no close button
		Assert.False(pickWnd.transform.Find("CloseBtn").gameObject.activeSelf);
		pickWnd.SurePickUpItem(pickWnd.gameObject);
		Assert.Equal(money, items.GetMoney());
		Assert.Equal(2, items.GetItem(2001).nNum);
		Assert.Equal(GameStateManager.GameState.Normal, Main.stateMgr.getCurrState());
	}

	[Fact]
	public void DropBagOfAnEnemyIsPickedUpWhenTheHeroWalksUp()
	{
		Assert.Null(Main.dropItemMgr.CreateDropBag(10100, Vector3.zero));
		Vector3 at = hero.moveCtrl.GetPosition() + new Vector3(0f, 0f, 8f);
		DropBag bag = Main.dropItemMgr.CreateDropBag(30200, at);
		Assert.True(bag.nMoney >= 100 && bag.nMoney <= 200 && bag.arrDropItem.Count == 2);
		Assert.Equal(ActorManager.s_ItemLayerMask.value, 1 << bag.obj.layer);

		bag.obj.GetComponent<DropItem>().LeftClicked();
		Assert.False(pickWnd.gameObject.activeSelf);
		Run(6f);
		Assert.True(pickWnd.gameObject.activeSelf);
		Assert.True(pickWnd.transform.Find("ItemListGrid/OnePickUpItem2").gameObject.activeSelf);
		pickWnd.SurePickUpItem(pickWnd.gameObject);
		Assert.Equal(bag.nMoney, items.GetMoney());
		Assert.Equal(1, items.GetItem(1102).nNum);
		Assert.Equal(2, items.GetItem(2001).nNum);
		UnityHost.RunFrame();
		Assert.True(bag.obj == null);
		// picked once only
		Main.dropItemMgr.PickDropBag(bag);
		Assert.Equal(2, items.GetItem(2001).nNum);
	}

	[Fact]
	public void Item4443RevivesTheDeadHero()
	{
		hero.attrCtrl.ChangeAttribute(AttributeType.HP, -99999, true);
		Run(1.5f);
		GameObject relive = GameObject.Find("RoleDeadWindow/DeadGrid/Image Button1");
		UIEventListener.Get(relive).onClick(relive);
		Assert.True(hero.stateCtrl.IsDead());
		items.ObtainItem(4443, 1);
		UIEventListener.Get(relive).onClick(relive);
		Assert.False(hero.stateCtrl.IsDead());
		Assert.Equal(hero.attrCtrl.GetAttribute(AttributeType.MaxHP), hero.attrCtrl.GetAttribute(AttributeType.HP));
		Assert.Null(items.GetItem(4443));
		Assert.False(relive.activeInHierarchy);
	}

	// the new game's quest put off (its second option)
	static void PutOffQuest()
	{
		Run(4f);
		GameObject later = GameObject.Find("TalkPanel/TalkOption/TalkOpt1/NormalBG");
		UIEventListener.Get(later).onClick(later);
		Assert.False(Main.taskMgr.taskStatus);
	}

	static MainTaskNode Goods(string id, SetGoodsType t, string goods, string n, string next)
	{
		return new MainTaskNode { id = id, nodeType = TaskNodeType.Goods, goodstype = t, goodsid = goods, goodsnum = n, nextid = next, firstid = next, secondid = "5" };
	}

	static void AddTask(string id, params MainTaskNode[] nodes)
	{
		BigTaskData big = new BigTaskData { id = id, posnum = 2 };
		big.allParts.Add(new MainTaskData { id = id + "1" });
		big.allParts[0].nodeList.AddRange(nodes);
		Main.taskMgr.AddTaskChain(new List<BigTaskData> { big });
	}

	[Fact]
	public void ShortcutBarItemIsUsedByItsKey()
	{
		PutOffQuest();
		items.ObtainItem(2001, 2);
		bag.Display(Main.actorMgr.GetMajorMinorStatus(10100), 1, "bag");
		GameObject from = bag.transform.Find("ItemPanel/ItemsTable/ItemSlots0/OnlyCanBox").gameObject;
		Transform bar = ((Component)GetField(GetField(FightUIInterface.uiInterface, "mainWindow"), "uiMajorInfo")).transform;
		GameObject to = bar.Find("ItemContainer/ShortcutSlotObj3").gameObject;
		from.SendMessage("OnDrag", Vector2.zero, SendMessageOptions.DontRequireReceiver);
		to.SendMessage("OnDrop", from, SendMessageOptions.DontRequireReceiver);
		Assert.Equal(2001, hero.shortcutCtrl.GetShortcutList()[3].item.nID);
		UnityHost.SetKey(KeyCode.Alpha4, true);
		UnityHost.RunFrame();
		Assert.Equal(1, items.GetItem(2001).nNum);
	}

	[Fact]
	public void TaskAtAShopNpcTakesItsItemGivesSilverAndBranchesOnLack()
	{
		PutOffQuest();
		AddTask("901", Goods("1", SetGoodsType.DeductGoods, "7201", "1", "2"), Goods("2", SetGoodsType.GetGoods, "-1", "1500", "3"),
			Goods("3", SetGoodsType.DeductGoods, "2001", "1", "4"), Goods("4", SetGoodsType.GetGoods, "3001", "9", ""),
			Goods("5", SetGoodsType.DeductGoods, "-1", "-500", "6"), Goods("6", SetGoodsType.UseGood, "2001", "2", ""));
		items.ObtainItem(7201, 1);
		Main.actorMgr.CreateActor(hero.moveCtrl.GetPosition() + Vector3.forward, 40100, 0, 0, "").GetObject().AddComponent<ActorTriggerTask>().taskid.Add("901-9011");
		FightUIInterface.OpenShopWindow(40100);
		UnityHost.RunFrame();
		GameObject handIn = GameObject.Find("ShopBossWnd/BtnGridListObj/Button0");
		UIEventListener.Get(handIn).onClick(handIn);
		Assert.Null(items.GetItem(7201));
		Assert.Equal(1000, items.GetMoney());
		Assert.Null(items.GetItem(3001));
		Assert.Equal(1, items.GetItem(2001).nNum);
		Assert.True(Main.taskMgr.CheckFinishTask("901", "9011") && !handIn.activeInHierarchy);
	}
}
