/*
 * Holds the player's bag as a sorted map from item ID to Item, along with a silver count and a
 * gold count. It reconciles the bag with two server lists: slMailItem (mall item counts) and
 * slRealItem (real prize items). A server list may arrive before or after scene entry. Its Check
 * method runs from whichever of the Receive call or EnterScene happens second, and again on later
 * calls. Mall items are bought and used through network requests, and ResponseBuyItem and
 * ResponseUseItem apply the results. Ordinary items are bought with silver locally.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ItemManager
{
    /// <summary>
    /// Server count per mall item ID; BuyItem and CanBuyItem treat a count above 0 as already
    /// owned.
    /// </summary>
    public SortedList<int, int> slMailItem = new SortedList<int, int>();
    public bool bReceiveMailItem = false;
    public static int s_nShiZhuang1 = 8001;
    public static int s_nShiZhuang2 = 8002;
    public static int s_nShiZhuang3 = 8003;
    public static int s_nShiZhuang4 = 8004;
    /// <summary>
    /// ID of the item Relive consumes; ObtainItem also shows a special prompt for it.
    /// </summary>
    public static int s_nFreeReliveItemID = 4443;

    public SortedList<int, RealItemInfo> slRealItem = new SortedList<int, RealItemInfo>();
    public bool bReceiveRealItem = false;

    private bool bEnterScene = false;

    private SortedList<int, Item> slItem = new SortedList<int, Item>();	// 一组道具结构数据
    private int nMoney;												    // 银子数量
    private int nGoldNum;										    // 元宝数量
    private Actor mailItemUseTarget = null;

    // 做初始化工作
    public bool Init()
    {
        // Server lists, their received flags and the gold count survive Init, so loading an
        // archive keeps what the server sent.
        bEnterScene = false;
        slItem.Clear();
        nMoney = 0;

        mailItemUseTarget = null;
        return true;
    }
    
    // 收到邮件道具信息
    public void ReceiveMailItems(ArrayList i_arrMailItemList)
    {
        slMailItem.Clear();
        foreach (MailItemInfo mailItemInfo in i_arrMailItemList)
        {
            // On duplicate IDs in the server list, the first entry wins.
            if (slMailItem.ContainsKey(mailItemInfo.nID) == false)
            {
                slMailItem.Add(mailItemInfo.nID, mailItemInfo.nNum);
            }
        }

        // The flag is never cleared, so every later EnterScene checks again.
        bReceiveMailItem = true;

        if (bEnterScene == true)
        {
            CheckMailItem();
        }
    }

    // 收到实物道具
    public void ReceiveRealItems(ArrayList i_arrRealItemList)
    {
        slRealItem.Clear();
        foreach (RealItemInfo realItemInfo in i_arrRealItemList)
        {
            if (slRealItem.ContainsKey(realItemInfo.nID) == false)
            {
                slRealItem.Add(realItemInfo.nID, realItemInfo);
            }
        }

        bReceiveRealItem = true;

        if (bEnterScene == true)
        {
            CheckRealItem();
        }
    }

    // 第一次进入一个场景，一些后置工作
    public void EnterScene()
    {
        if (bReceiveMailItem == true)
        {
            CheckMailItem();
        }

        if (bReceiveRealItem == true)
        {
            CheckRealItem();
        }

        bEnterScene = true;
    }

    // 第一次进入一个场景，检查收到同步道具和本地存储的矛盾
    public void CheckMailItem()
    {
        // 先清理
        ArrayList arrRemoveIDList = new ArrayList();
        foreach (KeyValuePair<int, Item> kvp in slItem)
        {
            Item item = kvp.Value;
            // Only items with a mall price that the server no longer lists are removed; items
            // without itemInfo are left alone.
            if ((item.itemInfo != null) && (item.itemInfo.nMallPrice > 0) && (slMailItem.ContainsKey(item.nID) == false))
            {
                arrRemoveIDList.Add(item.nID);
            }
        }

        // Removal is a separate pass because changing a SortedList while enumerating it throws
        // InvalidOperationException.
        foreach (int nItemID in arrRemoveIDList)
        {
            slItem.Remove(nItemID);
        }

        // 再检查
        ArrayList arrActor = Main.actorMgr.GetMajorMinorActors();
        for (int i = 0; i < arrActor.Count; i++)
        {
            Actor actor = (Actor)arrActor[i];
            // The equip controllers run their own check first, so the equipped counts below
            // reflect it.
            actor.equipCtrl.CheckMailItem();
        }

        foreach (KeyValuePair<int, int> kvp in slMailItem)
        {
            int nItemID = kvp.Key;
            int nItemNum = kvp.Value;

            // Each actor equipping the item counts as one, plus the bag count. Only a shortfall is
            // added: server 2, one equipped, bag 0 gives 1 obtained. Excess is never removed.
            int nItemNumSum = 0;
            for (int i = 0; i < arrActor.Count; i++)
            {
                Actor actor = (Actor)arrActor[i];
                if (actor.equipCtrl.HaveEquip(nItemID) == true)
                {
                    nItemNumSum = nItemNumSum + 1;
                }
            }

            if (slItem.ContainsKey(nItemID) == true)
            {
                Item item = slItem[nItemID];
                nItemNumSum = nItemNumSum + item.nNum;
            }

            if (nItemNumSum < nItemNum)
            {
                ObtainItem(nItemID, nItemNum - nItemNumSum);
            }
        }
    }

    public void CheckRealItem()
    {
        // 先清理
        ArrayList arrRemoveIDList = new ArrayList();
        foreach (KeyValuePair<int, Item> kvp in slItem)
        {
            Item item = kvp.Value;
            // A prize the server no longer lists is dropped.
            if (item.eType == ItemType.RealItem && slRealItem.ContainsKey(item.nID) == false)
            {
                arrRemoveIDList.Add(item.nID);
            }
        }

        foreach (int nItemID in arrRemoveIDList)
        {
            slItem.Remove(nItemID);
        }

        // 再检查
        foreach (KeyValuePair<int, RealItemInfo> kvp in slRealItem)
        {
            int nItemID = kvp.Key;
            RealItemInfo realItemInfo = kvp.Value;
            // The server count overwrites the local count. New prizes get an empty icon and no
            // itemInfo.
            if (slItem.ContainsKey(nItemID) == true)
            {
                Item item = slItem[nItemID];
                item.nNum = realItemInfo.nNum;
            }
            else
            {
                Item item = new Item();
                item.nID = nItemID;
                item.strName = realItemInfo.strName;
                item.strIcon = string.Empty;
                item.eType = ItemType.RealItem;
                item.nNum = realItemInfo.nNum;
                slItem.Add(item.nID, item);
            }
        }
    }

    // 做自动保存处理
    public ItemArchive GetItemData()
    {
        // 记录背包道具
        ItemArchive itemArchive = new ItemArchive();
        foreach (KeyValuePair<int, Item> kvp in slItem)
        {
            Item item = kvp.Value;

            OneItemArchive oneItemArchive = new OneItemArchive();
            // Only items whose CreateArchive succeeds are saved; gold is not part of the archive.
            if (item.CreateArchive(oneItemArchive))
            {
                itemArchive.itemList.Add(oneItemArchive);
            }
        }
        itemArchive.nMoney = nMoney;

        return itemArchive;
    }

    public void LoadArchive(ItemArchive i_itemArchive)
    {
        Init();

        slItem.Clear();
        foreach (OneItemArchive oneItemArchive in i_itemArchive.itemList)
        {
            Item item = new Item();
            // Entries that fail to load are skipped. A repeated ID would make SortedList.Add throw
            // ArgumentException.
            if (item.LoadArchive(oneItemArchive))
            {
                slItem.Add(item.nID, item);
            }
        }

        nMoney = i_itemArchive.nMoney;
    }

    // 获取数据
    public int GetMoney()
    {
        return nMoney;
    }

    // 获取数据
    public int GetGold()
    {
        return nGoldNum;
    }

    // 获取数据
    public SortedList<int, Item> GetAllItems()
    {
        // Returns the live list, so callers that change it change the bag.
        return slItem;
    }

    public Item GetItem(int i_nItemID)
    {
        if (slItem.ContainsKey(i_nItemID) == false)
        {
            return null;
        }
        return slItem[i_nItemID];
    }

    // 改变银两数量
    public bool ChangeMoney(int i_nMoney)
    {
        // A spend larger than the balance is refused with no change: 50 silver and −80 returns
        // false. Gains are capped at 999999999.
        if ((i_nMoney < 0) && (nMoney < (-i_nMoney)))
        {
            return false;
        }
        nMoney = nMoney + i_nMoney;
        if (nMoney > 999999999)
        {
            nMoney = 999999999;
        }
        return true;
    }

    // 改变元宝数量
    public void SetGold(int i_nNum)
    {
        nGoldNum = i_nNum;
    }

    // 得到一些道具，并将道具信息放到背包中
    public void ObtainItem(int i_nItemID, int i_nNum)
    {
        ItemInfo itemInfo = Main.dataMgr.itemData.GetItemInfo(i_nItemID);
        // Unknown item IDs are ignored with no prompt.
        if (itemInfo == null)
        {
            return;
        }

        Item item;
        if (slItem.ContainsKey(i_nItemID) == true)
        {
            item = slItem[i_nItemID];
        }
        else
        {
            item = new Item();
            item.itemInfo = itemInfo;
            item.nID = itemInfo.nID;
            item.strName = itemInfo.szName;
            item.strIcon = itemInfo.szIcon;
            item.eType = itemInfo.eType;
            slItem.Add(i_nItemID, item);
        }
        item.Add(i_nNum);

        // Only skill books and the free relive item show a pickup prompt.
        if (itemInfo.eType == ItemType.SkillBook)
        {
            string strText = Localization.Localize("GameTip-huodemiji");
            string strItemName = GameData.GetItemName(itemInfo.szName);
            FightUIInterface.NGUILabelShowPromptText(strText + strItemName, 3.0f);
        }
        else if (i_nItemID == ItemManager.s_nFreeReliveItemID)
        {
            string strText = Localization.Localize("GameTip-huodefuhuoyao");
            string strItemName = GameData.GetItemName(itemInfo.szName);
            FightUIInterface.NGUILabelShowPromptText(strText + strItemName, 3.0f);
        }

        XinShouItemType eType = GetXinShouItemType(item);
        if (eType != XinShouItemType.None)
        {
            FightUIInterface.GetItemTypeShowXinShouWnd(item, eType);
        }
    }

    // 获取一些实物道具, 必须发来名字，因为还没有测试到
    public void ObtainBonus(int i_nItemID, string i_strName, int i_nNum)
    {
        Item item;
        // Real prizes need no itemInfo. Also counting them into slRealItem keeps a later
        // CheckRealItem from dropping them and keeps its count equal to the bag's.
        if (slItem.ContainsKey(i_nItemID) == true)
        {
            item = slItem[i_nItemID];
        }
        else
        {
            item = new Item();
            item.nID = i_nItemID;
            item.strName = i_strName;
            item.strIcon = string.Empty;
            item.eType = ItemType.RealItem;
            slItem.Add(i_nItemID, item);
        }
        item.Add(i_nNum);

        RealItemInfo realItemInfo;
        if (slRealItem.ContainsKey(i_nItemID) == true)
        {
            realItemInfo = slRealItem[i_nItemID];
        }
        else
        {
            realItemInfo = new RealItemInfo();
            realItemInfo.nID = i_nItemID;
            realItemInfo.strName = i_strName;
            realItemInfo.nNum = 0;
            slRealItem.Add(realItemInfo.nID, realItemInfo);
        }
        realItemInfo.nNum = realItemInfo.nNum + i_nNum;

        FightUIInterface.FlushBagItemData();
        FightUIInterface.ShowPromptText(Localization.Localize("Item-GetRealItem") + i_strName, 4, 3.0f);
    }

    public bool BuyItem(int i_nItemID, int i_nNum)
    {
        ItemInfo itemInfo = Main.dataMgr.itemData.GetItemInfo(i_nItemID);
        if (itemInfo == null)
        {
            return false;
        }

        // A mall item may be owned only once: the purchase is refused if the bag holds it, the
        // server counts it above 0, or more than one is requested. Sending the request still
        // returns false, because the bag changes only in ResponseBuyItem.
        if (itemInfo.nMallPrice > 0)
        {
            if (HaveItem(i_nItemID, 1) != false)
            {
                FightUIInterface.ShowPromptText(Localization.Localize("ShopAlertManage-OnlyBuyOne"), 2, 3.0f);
                return false;
            }
            if (slMailItem.ContainsKey(i_nItemID) == true)
            {
                int nItemNum = slMailItem[i_nItemID];
                if (nItemNum > 0)
                {
                    FightUIInterface.ShowPromptText(Localization.Localize("ShopAlertManage-OnlyBuyOne"), 2, 3.0f);
                    return false;
                }
            }

            if (i_nNum > 1)
            {
                FightUIInterface.ShowPromptText(Localization.Localize("ShopAlertManage-OnlyBuyOne"), 2, 3.0f);
                return false;
            }

            Main.netMgr.BuyItem((uint)i_nItemID, (uint)i_nNum);

            return false;
        }
        else
        {
            // Ordinary items cost nBuyPrice per unit: price 20 × 3 needs 60 silver, which is taken
            // before the items are added.
            int nMoney = itemInfo.nBuyPrice * i_nNum;
            if (this.nMoney < nMoney)
            {
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-yinliangBuZu"), 2, 3.0f);
                return false;
            }

            ChangeMoney(-nMoney);
            ObtainItem(i_nItemID, i_nNum);

            return true;
        }
    }

    public bool ResponseBuyItem(int i_nItemID, int i_nNum)
    {
        // Raises the local count to the server's count but never lowers it, then records that
        // count in slMailItem.
        int nLocalItemNum = 0;
        if (slItem.ContainsKey(i_nItemID) == true)
        {
            Item item = slItem[i_nItemID];
            nLocalItemNum = item.nNum;
        }
        if (i_nNum > nLocalItemNum)
        {
            ObtainItem(i_nItemID, i_nNum - nLocalItemNum);
        }
        slMailItem[i_nItemID] = i_nNum;

        FightUIInterface.FlushNetShopBag(false);
        return true;
    }

    public bool CanBuyItem(int i_nItemID, int i_nNum)
    {
        ItemInfo itemInfo = Main.dataMgr.itemData.GetItemInfo(i_nItemID);
        if (itemInfo == null)
        {
            return false;
        }

        // Unlike BuyItem, this checks the silver price for mall items too. It also allows requests
        // of more than one and shows no prompt.
        int nMoney = itemInfo.nBuyPrice * i_nNum;
        if (this.nMoney < nMoney)
        {
            return false;
        }

        if ( itemInfo.nMallPrice > 0 )
        {
            if ( HaveItem(i_nItemID, 1) != false )
            {
                return false;
            }
            if ( slMailItem.ContainsKey(i_nItemID) == true )
            {
                int nItemNum = slMailItem[i_nItemID];
                if ( nItemNum > 0 )
                {
                    return false;
                }
            }
        }

        return true;
    }

    public bool SellItem(int i_nShopNpcID, int i_nItemID, int i_nNum)
    {
        if (HaveItem(i_nItemID, i_nNum) !=  true)
        {
            return false;
        }

        Item item = slItem[i_nItemID];
        // Items without itemInfo, such as real prizes, cannot be sold because the sell price comes
        // from it.
        if (item.itemInfo == null)
        {
            return false;
        }

        ChangeMoney(item.itemInfo.GetRealSellPrice(i_nShopNpcID) * i_nNum);
        DropItem(i_nItemID, i_nNum);

        return true;
    }

    public bool HaveItem(int i_nItemID, int i_nNum = 1)
    {
        if (slItem.ContainsKey(i_nItemID) == false)
        {
            return false;
        }

        Item item = slItem[i_nItemID];
        if (item.nNum < i_nNum)
        {
            return false;
        }

        return true;
    }

    public bool DropItem(int i_nItemID, int i_nNum)
    {
        if (HaveItem(i_nItemID, i_nNum) == false)
        {
            return false;
        }

        Item item = slItem[i_nItemID];
        item.nNum = item.nNum - i_nNum;
        // When the count reaches zero, the item also leaves the current controlled actor's
        // shortcuts before it is removed from the bag.
        if (item.nNum < 1)
        {
            Actor majorActor = Main.actorMgr.GetCurControlActor();
            if (majorActor != null)
            {
                majorActor.shortcutCtrl.RemoveItemShortcut(i_nItemID);
            }

            slItem.Remove(i_nItemID);
        }

        return true;
    }

    public bool CanUseItem(Actor i_actor, int i_nItemID)
    {
        if ((i_actor == null) || (i_actor.GetObject() == null))
        {
            return false;
        }

        if (HaveItem(i_nItemID, 1) == false)
        {
            return false;
        }

        Item item = slItem[i_nItemID];
        if (item.itemInfo == null)
        {
            return false;
        }

        // fCanUseTime is the per-item cooldown end set by UseItem.
        if (Time.time < item.fCanUseTime)
        {
            return false;
        }

        // nActorID 0 means any actor may use the item.
        if ((item.itemInfo.nActorID != 0) && (item.itemInfo.nActorID != i_actor.GetID()))
        {
            return false;
        }

        // Level and sex limits apply only to items that are neither attack items nor skill-backed.
        if ((item.itemInfo.eType != ItemType.AttackItem) && (item.itemInfo.nSkillID == 0))
        {
            if (item.itemInfo.nUseLevel > 0)
            {
                int nLevel = i_actor.attrCtrl.GetAttribute(AttributeType.Level);
                if (nLevel < item.itemInfo.nUseLevel)
                {
                    return false;
                }
            }

            if ((item.itemInfo.eSexType == SexType.Male) &&
                (i_actor.attrCtrl.GetSexType() != SexType.Male))
            {
                return false;
            }

            if ((item.itemInfo.eSexType == SexType.Female) &&
                (i_actor.attrCtrl.GetSexType() != SexType.Female))
            {
                return false;
            }
        }

        // Revive items need a dead target; no other item checks whether the target is alive.
        if ((item.itemInfo.nRelive == 1) &&
            (i_actor.stateCtrl.IsDead() == false))
        {
            return false;
        }

        return true;
    }

    public bool CanUseItemInBag(ItemType i_eItemType)
    {
        return ((i_eItemType == ItemType.Equip) ||
                (i_eItemType == ItemType.Medicine) ||
                (i_eItemType == ItemType.Attribute) ||
                (i_eItemType == ItemType.SkillBook) ||
                (i_eItemType == ItemType.Clothing));
    }

    public bool UseItem(Actor i_actor, int i_nItemID, bool i_bMallResponse = false)
    {
        Actor majorActor = Main.actorMgr.GetCurControlActor();
        if (majorActor == null)
        {
            return false;
        }

        // This lookup runs before CanUseItem, so an ID missing from the bag throws
        // KeyNotFoundException rather than returning false.
        Item item = slItem[i_nItemID];
        if (item.itemInfo == null)
        {
            return false;
        }

        if (CanUseItem(i_actor, i_nItemID) == false)
        {
            ShowCantUsePrompt(item.itemInfo.eType);
            return false;
        }

        // Mall items go through the server first. The target is stored, the call returns false,
        // and ResponseUseItem repeats the call with i_bMallResponse true to apply the effect.
        if ((item.itemInfo.nMallPrice > 0) && (i_bMallResponse == false))
        {
            mailItemUseTarget = i_actor;
            Main.netMgr.UseItem((uint)i_nItemID, 1);
            return false;
        }

        bool bSuc = false;
        switch (item.itemInfo.eType)
        {
            case ItemType.Equip:
            case ItemType.Clothing:
                bSuc = i_actor.equipCtrl.UseEquip(item.itemInfo);
                break;
            case ItemType.Medicine:
            case ItemType.Attribute:
                // For skill-backed medicine, a failed skill ends the call before any medicine
                // effect or consumption.
                if (item.itemInfo.nSkillID != 0)
                {
                    bSuc = majorActor.fighter.UseSkill(item.itemInfo.nSkillID, i_actor, false);
                    if (bSuc == false)
                    {
                        return false;
                    }
                }
                bSuc = UseMedicine(i_actor, i_nItemID);
                break;
            case ItemType.AttackItem:
                // The current controlled actor casts the item's skill with i_actor as the target.
                bSuc = majorActor.fighter.UseSkill(item.itemInfo.nSkillID, i_actor, false);
                break;
            case ItemType.SkillBook:
                bSuc = i_actor.skillCtrl.UseSkillBook(item.itemInfo.nWuGongID, item.itemInfo.nNeiGongID);
                break;

            default:
                return false;
        }
        if (bSuc == true)
        {
            // Cooldown and consumption happen only on success.
            item.fCanUseTime = Time.time + item.itemInfo.nCDTime;
            // A cooldown of 5 at time 12.0 blocks use until 17.0; one unit is consumed.
            DropItem(i_nItemID, 1);
            Main.bUpdateUI = true;
        }

        return bSuc;
    }

    public bool ResponseUseItem(int i_nItemID, int i_nNum)
    {
        // i_nNum is not used. A null stored target fails CanUseItem, so only the cannot-use prompt
        // appears.
        UseItem(mailItemUseTarget, i_nItemID, true);
        mailItemUseTarget = null;
        FightUIInterface.FlushBeiBaoData();

        return true;
    }

    public bool ResponseCheckItem(int i_nItemID, int i_nNum)
    {
        return true;
    }

    public bool CanMoveToShortcutItem(ItemType i_eItemType)
    {
        return ((i_eItemType == ItemType.Medicine) || (i_eItemType == ItemType.Attribute) ||
                (i_eItemType == ItemType.AttackItem) || (i_eItemType == ItemType.SkillBook));
    }

    public bool Relive()
    {
        Actor majorActor = Main.actorMgr.GetCurControlActor();
        if (majorActor == null)
        {
            return false;
        }

        if (majorActor.stateCtrl.IsDead() == false)
        {
            return false;
        }

        // Goes through UseItem, so the relive item's type, cooldown and mall rules all apply.
        if (HaveItem(ItemManager.s_nFreeReliveItemID, 1) == true)
        {
            if (UseItem(majorActor, ItemManager.s_nFreeReliveItemID) == false)
            {
                return false;
            }
        }
        else
        {
            // Without the item, the UI prompt is shown and the actor stays dead.
            FightUIInterface.ReLifeItemPrompt();
            return false;
        }

        return true;
    }

    public bool SceneMapIsValid(string i_strName)
    {
        MapInfo mapInfo = Main.dataMgr.mapData.GetMapInfo(i_strName);
        if (mapInfo == null)
        {
            return false;
        }

        // A map is valid only when the bag holds its key item; unknown map names are invalid.
        return HaveItem(mapInfo.nKeyID, 1);
    }

    // 获取装备属性描述
    public string GetEquipAttributeInfo(int i_nItemID)
    {
        Item item = GetItem(i_nItemID);
        if (item == null || item.itemInfo == null)
        {
            return string.Empty;
        }

        return item.itemInfo.GetEquipAttributeInfo();
    }

    private XinShouItemType GetXinShouItemType(Item i_item)
    {
        XinShouItemType eType = XinShouItemType.None;
        if (i_item.itemInfo == null)
        {
            return eType;
        }
        if (i_item.itemInfo.eType == ItemType.Equip)
        {
            eType = XinShouItemType.Equip;
        }
        else if (i_item.itemInfo.eType == ItemType.RealizeSkill)
        {
            eType = XinShouItemType.LingWuItem;
        }
        else if (i_item.itemInfo.eType == ItemType.SkillBook)
        {
            // When both IDs are set, the wu gong type wins.
            if (i_item.itemInfo.nWuGongID != 0)
            {
                eType = XinShouItemType.WGSkillBook;
            }
            else if (i_item.itemInfo.nNeiGongID != 0)
            {
                eType = XinShouItemType.NGSkillBook;
            }
        }

        return eType;
    }

    private void ShowCantUsePrompt(ItemType i_eType)
    {
        // Types not listed here show no prompt.
        switch (i_eType)
        {
            case ItemType.Equip:
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-wowufashiyong"), (int)ColorStyle.Red, 3.0f);
                break;
            case ItemType.Medicine:
            case ItemType.Attribute:
            case ItemType.AttackItem:
            case ItemType.SkillBook:
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-bunengshiyongItem"), (int)ColorStyle.Red, 3.0f);
                break;
        }
    }

    private bool UseMedicine(Actor i_actor, int i_nItemID)
    {
        Item item = slItem[i_nItemID];
        if (item.itemInfo == null)
        {
            return false;
        }

        // Revival runs first; if it fails, no buffs or attributes are applied.
        if (item.itemInfo.nRelive == 1)
        {
            if (i_actor.deathCtrl.ReliveWithFullHP() == false)
            {
                return false;
            }

            // 复活成功之后
            FightUIInterface.RoleReLife();

        }

        foreach (int nBuffID in item.itemInfo.arrBuffID)
        {
            i_actor.buffCtrl.AddBuff(nBuffID, i_actor, 100, true);
        }

        foreach (AttributeAddInfo attributeAddInfo in item.itemInfo.arrAttribute)
        {
            // Entries with attribute type None are skipped.
            if (attributeAddInfo.eAttrType == AttributeType.None)
            {
                continue;
            }
            int nAttrValue = attributeAddInfo.nAttrValue;
            if (attributeAddInfo.eAttrType == AttributeType.HP)
            {
                if (attributeAddInfo.nAttrValue > 0)
                {
                    float fValue = i_actor.attrCtrl.GetAttribute(AttributeType.ZhiLiaoXiaoGuo);
                    // Healing scales by ZhiLiaoXiaoGuo as a percentage and is truncated: 200 HP at
                    // 150 gives 300. Damage entries are not scaled.
                    nAttrValue = (int)(nAttrValue * fValue / 100);
                    FightUIInterface.StartNumberEffect(i_actor.GetObject(), nAttrValue, SceneEffectType.AddNum, i_actor.attrCtrl.IsNPC());
                }
                else
                {
                    FightUIInterface.StartNumberEffect(i_actor.GetObject(), nAttrValue, SceneEffectType.CutNum, i_actor.attrCtrl.IsNPC());
                }
            }

            i_actor.attrCtrl.ChangeAttribute(attributeAddInfo.eAttrType, nAttrValue, true);
        }

        return true;
    }
}
