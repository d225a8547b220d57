/*
 * Renders a paged list of shop items into a fixed set of slot objects and turns slot input into
 * buy or sell pop-ups. InitAwake must run first. It indexes the slots by the number in their
 * names, adds a background collider and a ChangePageManage, and wires the paging and slot events.
 * Display filters the given items into tempItemDatas, works out the page count and calls
 * ShowItemInPage, which fills the slots from the page's first entry onward. A double click, or a
 * release after a drag, opens ShopAlertManage's buy or sell pop-up according to itemUIType.
 * Hovering shows a tip, compared against the current hero's equipped item in the same body part.
 */
using UnityEngine;
using System.Collections;

public class ShopItemManage : MonoBehaviour
{
    [HideInInspector]
    public bool isBuyNotItems;
    private ScrollBarReceiveEvent mySCBar;
    /// <summary>
    /// lineCount is the number of slots per line and pageTotal the number of slots visible at once.
    /// Display derives the page count from both, so with these values each page step moves the
    /// window by one item.
    /// </summary>
    private int lineCount = 1;
    private int pageTotal = 5;
    //翻页管理
    private ChangePageManage pageManage;

    /// <summary>
    /// Maps the slot ID parsed from each slot name to its OneShopItemData. ShowItemInPage and
    /// ClearItemData look slots up by loop index, so the IDs need to run from 0 to Count - 1.
    /// </summary>
    private Hashtable itemList = new Hashtable();
    private bool isDrag = false;

    private RoleStatus curRoleStatus;
    [HideInInspector]
    public string itemUIType = "buy";
    private string currUIWindow;

    /// <summary>
    /// Set when the wheel turns over a slot while there is more than one page. After the redraw,
    /// the hovered slot's tip is shown again and the flag is passed to BagItemTipManage, then
    /// cleared.
    /// </summary>
    private bool isScrollMouse = false;
    private OneItemDragEvent currItemDragData = null;
    /// <summary>
    /// Filtered entries from Display, each either a bag Item or an ItemInfo, in display order.
    /// </summary>
    private ArrayList tempItemDatas = new ArrayList();



    public void InitAwake()
    {
        Transform itemUI = transform.Find("ItemListUI");

        mySCBar = transform.Find("DragBar/BagScrollBar").GetComponent<ScrollBarReceiveEvent>();

        // Covers the list background so wheel input between slots also reaches OnScrollGameUI.
        BoxCollider itemBgCollider = itemUI.gameObject.AddComponent<BoxCollider>();
        itemBgCollider.center = new Vector3(-6, -160, 69);
        itemBgCollider.size = new Vector3(278, 424, 1);

        pageManage = itemUI.gameObject.AddComponent<ChangePageManage>();
        pageManage.lineCount = lineCount;
        pageManage.myCustomScrollbar = mySCBar.GetComponent<CustomScrollBar>();
        pageManage.pageTotal = pageTotal;
        pageManage.onMouseClickEvent += OnMouseClickGameUI;
        pageManage.onMouseScrollEvent += OnMouseScrollGameUI;
        pageManage.onMoveScrollEvent += OnMoveScrollGameUI;
        pageManage.onScrollCDTime = 0.0001f;
        UIEventListener baseUIEevent = UIEventListener.Get(itemBgCollider.gameObject);
        baseUIEevent.onScroll += OnScrollGameUI;
        for (int i = 0; i < itemUI.childCount; i++)
        {
            Transform tempItem = itemUI.GetChild(i);

            // Slot names carry the ID after their first ten characters; a name whose rest doesn't
            // parse makes int.Parse throw.
            int id = int.Parse(tempItem.name.Substring(10, tempItem.name.Length - 10));

            OneShopItemData tempData = new OneShopItemData();
            tempData.itemDragObj = tempItem.Find("ItemIconUI").GetComponent<OneItemDragEvent>();
            tempData.itemNumObj = tempItem.Find("ItemIconUI/ItemNumberGrid").GetComponent<ImageNumberSet>();
            tempData.itemNumObj.InitAwake(false);
            tempData.itemDragObj.InitAwake(null);
            tempData.itemDataObj = tempData.itemDragObj.GetItemData();
            tempData.itemIconSp = tempData.itemDataObj.iconSp;
            tempData.itemIconSp.transform.localScale = new Vector3(40, 40, 1);
            tempData.itemIconSp.transform.localPosition = new Vector3(0, 0, -19);

            tempItem.Find("ItemIconUI/BianKuangSprite").localPosition = new Vector3(0, 0.5f, -24);

            tempData.itemNameLa = tempItem.Find("ItemNameLabel").GetComponent<UILabel>();

            tempData.gameGlod = tempItem.Find("GlodContainer").GetComponent<UIShowGameGlod>();

            tempData.itemTypeLa = tempItem.Find("ItemType").GetComponent<UILabel>();

            tempData.itemObj = tempItem.gameObject;

            // Hashtable.Add throws on a duplicate key, so two slots with the same ID stop
            // InitAwake.
            itemList.Add(id, tempData);

            // The handlers read OneItemDragEvent from go, so the icon's parent has to carry that
            // component.
            UIEventListener tempUIEevent = UIEventListener.Get(tempData.itemIconSp.transform.parent.gameObject);
            tempUIEevent.onHover += OnHoverItem;
            tempUIEevent.onClick += OnClickItem;
            tempUIEevent.onDrop += OnDropItem;
            tempUIEevent.onDrag += OnDragItem;
            tempUIEevent.onDoubleClick += OnDoubleClickItem;
            tempUIEevent.onPress += OnPressItem;
            tempUIEevent.onScroll += OnScrollGameUI;
        }
        // Starts with every slot hidden until Display fills them.
        ClearItemData(0);
    }

    //跳页
    private void OnMouseClickGameUI(GameObject go, int page)
    {
        if (isBuyNotItems)
        {
            //查看好友的时候  
            return;
        }
        ShowItemInPage(page);
    }

    //翻页
    private void OnMouseScrollGameUI(GameObject go, int page)
    {
        if (isBuyNotItems)
        {
            //查看好友的时候  
            return;
        }
        ShowItemInPage(page);
    }

    //拖拽翻页
    private void OnMoveScrollGameUI(GameObject go, int page)
    {
        if (isBuyNotItems)
        {
            //查看好友的时候  
            return;
        }
        ShowItemInPage(page);
    }

    private void OnScrollGameUI(GameObject go, float delta)
    {
        if (isBuyNotItems)
        {
            //查看好友的时候  
            return;
        }
        // A scroll on the background collider (the ItemListUI object itself) doesn't set the flag,
        // since no slot is under the pointer.
        if (pageManage.totalPage > 1 && go.name != "ItemListUI")
        {
            isScrollMouse = true;
        }
        pageManage.MouseScrollSetPage(delta);
    }

    //按住按钮
    private void OnPressItem(GameObject go, bool state)
    {
        // Releasing after a drag opens the pop-up as a double click does, so dragging an item acts
        // as picking it. A press, or a release without a drag, closes the open tips.
        if (state == false && isDrag)
        {
            OnDoubleClickItem(go);
            isDrag = false;
        }
        else
        {
            FightUIInterface.CloseAllTipsUI();
        }
    }

    //双击
    private void OnDoubleClickItem(GameObject go)
    {
        FightUIInterface.CloseAllTipsUI();

        GameUIItemDate gameItemDate = go.GetComponent<OneItemDragEvent>().GetItemData();
        string music = string.Empty;
        if (itemUIType == "buy"
            || itemUIType == "netShopBuy")
        {
            bool isNetShop = itemUIType == "netShopBuy" ? true : false;
            music = "tanchuerjikuang_S";
            // The buy cap passed is 99 minus the amount held, while SetBuyAlert works out its own
            // cap from the bag.
            ShopAlertManage.myShopAlert.SetBuyAlert(gameItemDate.itemID, gameItemDate.iconSp.spriteName, 99 - gameItemDate.haveItemNum, gameItemDate.itemPrice, gameItemDate.itemName, isNetShop);
        }
        else if (itemUIType == "sell")
        {
            // In sell mode a price of 0 marks an item the shop won't buy, so no pop-up opens.
            if (gameItemDate.itemPrice == 0)
            {
                FightUIInterface.ShowPromptText(Localization.Localize("ShopItemManage-notSell"), 2, 3f);
                return;
            }
            music = "tanchuerjikuang_S";
            ShopAlertManage.myShopAlert.SetSellAlert(gameItemDate.itemID, gameItemDate.iconSp.spriteName, gameItemDate.haveItemNum, gameItemDate.itemPrice, gameItemDate.itemName);
        }

        // Other itemUIType values leave music empty and end here with no pop-up and no sound.
        if (music == string.Empty)
        {
            return;
        }
        Object soundObj = Main.assetMgr.queryConstAsset(music, ABdataType.Sound);
        if (soundObj != null)
        {
            NGUITools.PlaySound((AudioClip)soundObj, Main.audioMgr.getEffectVolume());
        }
    }

    //拖拽
    private void OnDragItem(GameObject go, Vector2 delta)
    {
        FightUIInterface.CloseAllTipsUI();
        isDrag = true;
    }

    //拖拽结束
    private void OnDropItem(GameObject go, GameObject draggedObject)
    {
    }

    //单击
    private void OnClickItem(GameObject go)
    {
        FightUIInterface.CloseAllTipsUI();
    }

    //移入
    private void OnHoverItem(GameObject go, bool state)
    {
        OneItemDragEvent tempSelfDragEvent = go.GetComponent<OneItemDragEvent>();
        currItemDragData = tempSelfDragEvent;
        BodyPart type = tempSelfDragEvent.GetItemData().mBodyPart;

        // Compares against the current hero's equipment. If an equipped item has the hovered
        // item's body part, the first one found becomes the first tip, with the hovered item as
        // the second. Otherwise the hovered item is shown alone.
        Hashtable dictionaryEquip = Main.actorMgr.GetEquip(UIRoleHeadList.currHeroID);
        if (dictionaryEquip == null || dictionaryEquip.Count <= 0)
        {
            //装备为空
            BagItemTipManage.OnHoverItem(state, tempSelfDragEvent, null, 0, 0, 0, isScrollMouse);
            isScrollMouse = false;
            return;
        }
        foreach (DictionaryEntry dic in dictionaryEquip)
        {
            ItemInfo tempItemInfo = (ItemInfo)dic.Value;
            if (tempItemInfo.eBodyPart == type)
            {
                BagItemTipManage.OnHoverItem(state, GetItemDragData(tempItemInfo), tempSelfDragEvent, 0, 0, 0, isScrollMouse);
                isScrollMouse = false;
                return;
            }
        }
        BagItemTipManage.OnHoverItem(state, tempSelfDragEvent, null, 0, 0, 0, isScrollMouse);
        isScrollMouse = false;
    }

    /// <summary>
    /// 取出装备数据
    /// </summary>
    private OneItemDragEvent GetItemDragData(ItemInfo info)
    {
        // Writes the equipped item's fields into the item data of FightUIInterface.nullItem and
        // returns nullItem itself rather than a new object.
        GameUIItemDate one = FightUIInterface.nullItem.GetItemData();
        one.itemID = info.nID;
        one.itemName = info.szName;
        one.itemIcon = info.szIcon;
        one.iconSp.spriteName = BagItemManage.CheckAtlasIcon(info.szIcon, "1150");
        one.isHaveItem = true;
        one.iconSp.enabled = one.isHaveItem;
        one.itemType = info.eBodyPart.ToString();
        one.itemMsg = info.szTips;
        one.needLevel = info.nUseLevel;

        if (curRoleStatus != null)
        {
            one.roleLevel = curRoleStatus.nLevel;
        }

        one.fCDTime = info.nCDTime;
        one.equipAttributMsg = info.GetEquipAttributeInfo();
        one.bgType = info.eType;
        one.mBodyPart = info.eBodyPart;
        one.doubleTipViewOrder = currUIWindow;
        one.nActorID = info.nActorID;
        one.eSexType = info.eSexType;
        return FightUIInterface.nullItem;
    }
    
    /// <summary>
    /// 切换当前显示项
    /// </summary>
    /// <param name="go"></param>
    public void OnClickChangeLine(GameObject go)
    {
        int tempIndex = 0;
        // The bottom button moves one line forward; any other sender moves one line back.
        if (go.name == "BottomImageButton")
        {
            tempIndex = 1;
        }
        else
        {
            tempIndex = -1;
        }

        if (isBuyNotItems)
        {
            //查看好友的时候  
            return;
        }
        //当前项滚动
        pageManage.MouseClickSetPage(tempIndex);
    }

    /// <summary>
    /// 显示当前页
    /// </summary>
    /// <param name="index"></param>
    private void ShowItemInPage(int index)
    {
        // Shows as many slots as there are entries and hides the rest, then fills the shown slots.
        ClearItemData(tempItemDatas.Count);
        // Index of the page's first entry: with lineCount 1, page 3 starts at entry 2, so slots 0
        // to 4 show entries 2 to 6.
        int firstPtr = (index - 1) * lineCount;
        for (int i = 0; i < itemList.Count; i++)
        {
            int itemIndex = firstPtr + i;
            OneShopItemData tempData = (OneShopItemData)(itemList[i]);

            OneItemDragEvent tempDragEvent = tempData.itemDragObj;
            GameUIItemDate gameItemDate = tempDragEvent.GetItemData();

            // Stops at the end of the data, leaving later slots as ClearItemData left them.
            if (itemIndex >= tempItemDatas.Count)
            {
                break;
            }
            // An entry that is a bag Item brings its own count; a bare ItemInfo shows a count of
            // 0.
            Item tempItem = tempItemDatas[itemIndex] is Item ? (Item)tempItemDatas[itemIndex] : null;
            ItemInfo info = tempItem == null ? (ItemInfo)tempItemDatas[itemIndex] : tempItem.itemInfo;

            if (tempItem != null)
            {
                gameItemDate.itemNum = tempItem.nNum;
                gameItemDate.haveItemNum = tempItem.nNum;
                tempData.itemNumObj.SetShowNumber(gameItemDate.itemNum);
            }
            else
            {
                gameItemDate.itemNum = 0;
            }
            

            gameItemDate.itemID = info.nID;
            gameItemDate.itemName = info.szName;
            gameItemDate.itemIcon = info.szIcon;
            gameItemDate.iconSp.spriteName = BagItemManage.CheckAtlasIcon(info.szIcon, "1150");


            gameItemDate.isHaveItem = true;
            gameItemDate.iconSp.enabled = gameItemDate.isHaveItem;
            gameItemDate.isItem = true;
            gameItemDate.itemType = info.eBodyPart.ToString();
            gameItemDate.itemMsg = info.szTips;
            gameItemDate.needLevel = info.nUseLevel;
            if (curRoleStatus != null)
            {
                gameItemDate.roleLevel = curRoleStatus.nLevel;
            }

            gameItemDate.fCDTime = info.nCDTime;
            gameItemDate.equipAttributMsg = info.GetEquipAttributeInfo();
            gameItemDate.bgType = info.eType;
            gameItemDate.mBodyPart = info.eBodyPart;
            tempDragEvent.isCanDrag = true;

            gameItemDate.itemUIType = itemUIType;
            gameItemDate.nActorID = info.nActorID;
            gameItemDate.eSexType = info.eSexType;
            if (itemUIType == "buy")
            {
                gameItemDate.itemPrice = info.nBuyPrice;
                tempData.gameGlod.SetShopGlod(gameItemDate.itemPrice, true);
            }
            else if (itemUIType == "netShopBuy")
            {
                gameItemDate.itemPrice = info.nMallPrice;
                tempData.gameGlod.SetNetShopGlod(gameItemDate.itemPrice, true);
            }
            else if (itemUIType == "sell")
            {
                // Sell mode reads the price from the bag Item, so its entries must be Items; the
                // price depends on the shop's NPC.
                gameItemDate.itemPrice = tempItem.itemInfo.GetRealSellPrice(ShopWindow.nShopNpcID);
                tempData.gameGlod.SetShopGlod(gameItemDate.itemPrice, false);
            }


            tempData.itemIcon = gameItemDate.iconSp.spriteName;
            tempData.itemIconSp.spriteName = tempData.itemIcon;

            tempData.itemID = info.nID;
            tempData.itemName = info.szName;
            tempData.itemNameLa.text = GetItemName(tempData.itemName);
            tempData.itemType = string.Empty;
            tempData.itemTypeLa.text = tempData.itemType;
            tempData.price = gameItemDate.itemPrice;
            gameItemDate.doubleTipViewOrder = currUIWindow;

            // After a wheel page change, the slot under the pointer holds a new item, so its tip
            // is shown again.
            if (isScrollMouse && currItemDragData != null && currItemDragData == tempDragEvent)
            {
                OnHoverItem(currItemDragData.gameObject, true);
            }
        }
    }


    private string GetItemName(string name)
    {
        // An empty name returns before Substring reads its first character.
        if (name == string.Empty)
        {
            return name;
        }
        // The first character is a quality mark. G or B is removed and picks the color tag, so
        // "GSword" becomes "[96ff00]Sword[-]". Any other first character stays, and the name gets
        // the [ffffff] tag.
        string biaoShi = name.Substring(0, 1);
        string deleteBiaoShi = name.Substring(1, name.Length - 1);
        string tempName = string.Empty;
        if (biaoShi == "G")
        {
            tempName = "[96ff00]" + deleteBiaoShi + "[-]";
        }
        else if (biaoShi == "B")
        {
            tempName = "[00DEFF]" + deleteBiaoShi + "[-]";
        }
        else
        {
            tempName = "[ffffff]" + name + "[-]";
        }
        return tempName;
    }

    public void SetCurrentPage()
    {

    }

    /// <summary>
    /// Entries that are neither a bag Item with info nor a non-null ItemInfo are dropped, and the
    /// page count is of the entries kept.
    /// </summary>
    public void Display(ArrayList arrItem,string currUI, bool isIntoPage = false)
    {
        currUIWindow = currUI;
        // The current hero's status, whose level is copied into each slot's data for the tips.
        curRoleStatus = Main.actorMgr.GetMajorMinorStatus(UIRoleHeadList.currHeroID);
        tempItemDatas.Clear();
        for (int i = 0; i < arrItem.Count;i++ )
        {
            Item tempItem = arrItem[i] is Item ? (Item)arrItem[i] : null;

            if (tempItem == null)
            {
                ItemInfo tempInfo = tempItem == null ? (ItemInfo)arrItem[i] : tempItem.itemInfo;
                if (tempInfo == null)
                {
                    continue;
                }
                tempItemDatas.Add(tempInfo);
            }
            else
            {
                if (tempItem.itemInfo == null)
                {
                    continue;
                }
                tempItemDatas.Add(tempItem);
            }
        }


        if (tempItemDatas.Count <= 0)
        {
            pageManage.totalPage = 0;
            pageManage.currentPage = 1;
            ClearItemData(0);
            return;
        }
        // The page count is the number of window positions. With 5 slots shown and 1 per line, 8
        // entries give ceil(3 / 1) + 1 = 4 pages, and 5 or fewer entries give 1.
        pageManage.totalPage = Mathf.CeilToInt((float) (tempItemDatas.Count - pageManage.pageTotal)/pageManage.lineCount) <= 0
                                   ? 1
                                   : Mathf.CeilToInt((float) (tempItemDatas.Count - pageManage.pageTotal)/pageManage.lineCount) + 1;

        // isIntoPage keeps the current page, pulled back to the last page if the list shrank;
        // otherwise the list starts at page 1.
        if (isIntoPage)
        {
            if (pageManage.currentPage >= pageManage.totalPage)
            {
                pageManage.currentPage = pageManage.totalPage;
            }
            else if (pageManage.currentPage <= 1)
            {
                pageManage.currentPage = 1;
            }
        }
        else
        {
            pageManage.currentPage = 1;
        }
        ShowItemInPage(pageManage.currentPage);
    }

    /// <summary>
    /// 根据按钮的数据 取得显示物品数据  
    /// </summary>
    /// <param name="index">list的下标</param>
    public ArrayList GetItemType(int index)
    {
        // Maps a tab index to the BodyPart values it lists; an index outside 0 to 4 gives an empty
        // list.
        ArrayList showType = new ArrayList();
        switch (index)
        {
            case 0:
                showType.Add((int)BodyPart.BodyPart_None);
                break;
            case 1:
                showType.Add((int)BodyPart.BodyPart_Weapon);
                showType.Add((int)BodyPart.BodyPart_Helmet);
                break;
            case 2:
                showType.Add((int)BodyPart.BodyPart_Cloth);
                break;
            case 3:
                showType.Add((int)BodyPart.BodyPart_Hand);
                break;
            case 4:
                showType.Add((int)BodyPart.BodyPart_Necklace);
                showType.Add((int)BodyPart.BodyPart_Ring);
                showType.Add((int)BodyPart.BodyPart_Dump);
                break;
        }
        return showType;
    }

    //清空背包道具
    public void ClearItemData(int index)
    {
        // Clears the text, count and icon of every slot before deciding its visibility.
        for (int i = 0; i < itemList.Count; i++)
        {
            OneShopItemData tempData = (OneShopItemData)itemList[i];
            tempData.itemTypeLa.text = string.Empty;
            tempData.itemNameLa.text = string.Empty;
            tempData.itemNumObj.InitNumUI(0);
            tempData.itemIconSp.enabled = false;
            // The slots keyed below index are shown and the rest hidden (by key, not by the
            // hashtable's order, which .NET enumerates backwards).
            if (i < index)
            {
                tempData.itemObj.SetActive(true);
            }
            else
            {
                tempData.itemObj.SetActive(false);
            }
        }
    }
}

public class OneShopItemData
{
    public UIImageButton bgImg;
    public UILabel itemNameLa;
    public string itemName;
    public int price;
    public UILabel priceLa;
    public UILabel itemTypeLa;
    public string itemType;
    public OneItemDragEvent itemDragObj;
    public GameUIItemDate itemDataObj;
    public UISprite itemIconSp;
    public string itemIcon;
    public int itemID;
    public GameObject itemObj;
    public ImageNumberSet itemNumObj;
    public UIShowGameGlod gameGlod;
}
