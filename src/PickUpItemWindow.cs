/*
 * Shows the contents of a drop bag or a box in a paged list of fixed slots, and grants them when
 * the player confirms. InitAwake builds one PickUPItemData per slot, wires the scroll and hover
 * handlers, and hides the window. PickUpItem or Display fills tempItemDatas with entries of item
 * ID and count, where ID -1 means money, works out the page count and calls ShowCurrentPage.
 * ShowCurrentPage maps entries onto the slots starting at the page's first index. SurePickUpItem
 * grants the list through the item manager or hands the bag to the drop manager, then Close clears
 * everything and resumes the game.
 */
using UnityEngine;
using System.Collections;
using System;

public class PickUpItemWindow : MonoBehaviour
{
    /// <summary>
    /// 拾取窗口面板
    /// </summary>
    private DropBag dropBag;
    /// <summary>
    /// Each entry is an ArrayList of two strings, ID then count. Close clears the list, and
    /// PickUpItem appends to it.
    /// </summary>
    private ArrayList tempItemDatas = new ArrayList();
    /// <summary>
    /// True while the list came from Display. SurePickUpItem then grants each entry itself instead
    /// of picking up dropBag.
    /// </summary>
    private bool isBox = false;
    /// <summary>
    /// 存储所创建的 物品信息
    /// </summary>
    private Hashtable itemList = new Hashtable();
    private GameObject closeObj;
    /// <summary>
    /// 存储滚轮信息的OBJ
    /// </summary>
    private ScrollBarReceiveEvent mySCBar;
    /// <summary>
    /// 存储毛玻璃层阻拦事件的OBJ
    /// </summary>
    private BoxCollider boxObj;

    private ChangePageManage pageManage;
    /// <summary>
    /// Passed to ChangePageManage as the slots per page, then overwritten with the slot count at
    /// the end of InitAwake. The page math reads the manager's copy.
    /// </summary>
    private int pageTotal = 3;//页面显示多少行
    /// <summary>
    /// Entries advanced per page step, so page p starts at entry (p-1)*lineCount.
    /// </summary>
    private int lineCount = 1;//页面换行数量
    private OneItemDragEvent currItemDragData = null;
    /// <summary>
    /// Set when an item is scrolled while there is more than one page, so the next ShowCurrentPage
    /// re-opens the tip for the item now under the pointer.
    /// </summary>
    private bool isScrollMouse = false;

    public void InitAwake()
    {
        this.transform.localPosition = Vector3.zero;
        //取得所有的自孩子
        Transform[] childTransform = this.GetComponentsInChildren<Transform>();
        mySCBar=transform.Find("DragBar/BagScrollBar").GetComponent<ScrollBarReceiveEvent>();
        boxObj = transform.Find("BGSprite").GetComponent<BoxCollider>();
        UIAtlas uiAtlas = Resources.Load("UIResource/NewUIAtlas/GameBGAtlas", typeof(UIAtlas)) as UIAtlas;
        //遍历取得自己想要的孩子
        foreach (Transform child in childTransform)
        {
            switch (child.name)
            {
                case "ItemListGrid":
                    // The grid gets its own collider so wheel scrolling over the space between
                    // slots still reaches OnScrollGameUI.
                    BoxCollider bc= child.gameObject.AddComponent<BoxCollider>();
                    bc.center = new Vector3(-7, -54, 20);
                    bc.size = new Vector3(170, 180, 1);
                    pageManage = child.gameObject.AddComponent<ChangePageManage>();
                    pageManage.lineCount = this.lineCount;
                    pageManage.myCustomScrollbar = mySCBar.GetComponent<CustomScrollBar>();
                    pageManage.pageTotal = this.pageTotal;
                    pageManage.onMouseClickEvent += OnMouseClickGameUI;
                    pageManage.onMouseScrollEvent += OnMouseScrollGameUI;
                    pageManage.onMoveScrollEvent += OnMoveScrollGameUI;
                    pageManage.onScrollCDTime = 0.0001f;

                    UIEventListener gameUIListener = UIEventListener.Get(bc.gameObject);
                    gameUIListener.onScroll += OnScrollGameUI;
                    //初始化物品列表
                    for (int i = 0; i < child.childCount; i++)
                    {
                        Transform itemGrid = child.GetChild(i);
                        
                            UISprite biankuangSp = NGUITools.AddSprite(itemGrid.Find("ItemUI").gameObject, uiAtlas, "zhudong");
                            biankuangSp.gameObject.layer = base.gameObject.layer;
                            biankuangSp.gameObject.name = "BianKuangSprite";
                            biankuangSp.MakePixelPerfect();
                            biankuangSp.type = UISprite.Type.Sliced;
                            biankuangSp.transform.localScale = new Vector3(44, 45, 1);
                            biankuangSp.transform.localPosition = new Vector3(-64.33f,-0.3f,-44.6f);
                        //下一行设置数据
                            PickUPItemData pUpItemData = new PickUPItemData();
                            pUpItemData.itemNameLa = itemGrid.Find("ItemUI/ItemName").GetComponent<UILabel>();
                            pUpItemData.itemIconSp = itemGrid.Find("ItemUI/ItemIcon").GetComponent<UISprite>();
                            // The collider lets the icon receive clicks, hovers and scrolls. The
                            // slot's drag component uses this icon as its sprite but has dragging
                            // turned off.
                            BoxCollider itBox = pUpItemData.itemIconSp.gameObject.AddComponent<BoxCollider>();

                            UIEventListener itemMouseEvent = UIEventListener.Get(itBox.gameObject);
                            itemMouseEvent.onClick += OnClickItem;
                            itemMouseEvent.onHover += OnHoverItem;
                            itemMouseEvent.onScroll += OnScrollGameUI;
                            OneItemDragEvent oItemDrag = itemGrid.gameObject.AddComponent<OneItemDragEvent>();
                            oItemDrag.InitAwake(pUpItemData.itemIconSp);
                            oItemDrag.isCanDrag = false;
                            oItemDrag.GetItemData().isPickUPWnd = true;
                            pUpItemData.parentObj = itemGrid.gameObject;
                            pUpItemData.itemObj = itemGrid.Find("ItemUI").gameObject;
                            pUpItemData.goldObj = itemGrid.Find("GlodContainer").GetComponent<UIShowGameGlod>();
                            pUpItemData.itemDrag = oItemDrag;
                            // The slot index is whatever follows the first 13 characters of the
                            // name, the same rule OnHoverItem uses. A duplicate index makes
                            // Hashtable.Add throw.
                            int key = int.Parse(itemGrid.name.Substring(13, itemGrid.name.Length - 13));
                            itemList.Add(key, pUpItemData);
                    }
                    break;
            }
        }
        closeObj = transform.Find("CloseBtn").gameObject;
        pageTotal = itemList.Count;
        // Close runs the full reset, so the window starts hidden with the game state set to
        // RUNNING.
        Close();
    }

    void OnMouseClickGameUI(GameObject go, int page)
    {
        ShowCurrentPage(page);
    }

	private readonly Vector3[] posTips = new Vector3[]{new Vector3(-308.57f,102.4f,-1f),new Vector3(-308.57f,49.1f,-1f)
										 ,new Vector3(-308.57f,-4.2f,-1f)} ;

    void OnMouseScrollGameUI(GameObject go, int page)
    {
        ShowCurrentPage(page);
    }

    void OnMoveScrollGameUI(GameObject go, int page)
    {
        ShowCurrentPage(page);
    }

    void OnScrollGameUI(GameObject go, float delta)
    {
        // Only scrolls that come from an item icon, not from the grid's own collider, mark the tip
        // for refresh, and only when there is more than one page.
        if (pageManage.totalPage > 1 && go.name != "ItemListGrid")
        {
            isScrollMouse = true;
        }
        pageManage.MouseScrollSetPage(delta);
    }


    /// <summary>
	/// 移动到物品上显示Tips
	/// </summary>
	/// <param name="state">是否显示</param>
	/// <param name="go">物品对象</param>
	void OnHoverItem(GameObject go, bool state)
    {
        // Events come from the icon collider, whose grandparent is the slot. The slot name gives
        // the index into itemList and posTips.
        string objName = go.name.Contains("OnePickUpItem") ? go.name : go.transform.parent.parent.name;
        int index = int.Parse(objName.Substring(13, objName.Length - 13));
        PickUPItemData itemData = itemList[index] as PickUPItemData;
        currItemDragData = itemData.itemDrag;
        UnityEngine.Vector3 tipV3 = posTips[index];
        // The scroll flag is passed on once, then cleared.
        BagItemTipManage.OnHoverItem(state, itemData.itemDrag, null, tipV3.x, tipV3.y, tipV3.z, isScrollMouse);
        isScrollMouse = false;
    }


    /// <summary>
	/// 鼠标点击物品使得物品Tips隐藏
	/// </summary>
	/// <param name="go">物品对象</param>
	void OnClickItem(GameObject go)
    {
        BagItemTipManage.OnHoverItem(false, null);
    }

    private void InitItemData(int index)
    {
        // Slots below index are shown and the rest hidden. Close passes 0, and ShowCurrentPage
        // passes the number of slots it reached.
        for (int i = 0; i < itemList.Count; i++)
        {
            PickUPItemData data = (PickUPItemData)itemList[i];
            if (i < index)
            {
                data.parentObj.SetActive(true);
            }
            else
            {
                data.parentObj.SetActive(false);
            }
        }

    }
    /// <summary>
    /// 显示UI窗口毛玻璃层内的物品
    /// </summary>
    /// <param name="arr">Arr.</param>
    public void Display(ArrayList arr)
    {
        // A null list counts as empty: the game state returns to RUNNING and the window stays
        // closed.
        tempItemDatas = arr != null ? arr : new ArrayList();
        if (tempItemDatas == null || (tempItemDatas != null && tempItemDatas.Count <= 0))
        {
            FightUIInterface.StaticSetGameState(GameState.RUNNING);
            return;
        }
        // Box contents hide the close button; PickUpItem and Close show it again.
        closeObj.SetActive(false);
        isBox = true;
        Open();
        if (tempItemDatas.Count <= 0)
        {
            pageManage.totalPage = 0;
            pageManage.currentPage = 1;
            return;
        }
        // One page when everything fits, otherwise one more than the steps past the first page.
        // For example, 5 entries with 3 slots per page and lineCount 1 give ceil(2/1)+1 = 3 pages,
        // while 2 entries give ceil(-1) = -1, which becomes 1 page.
        pageManage.totalPage = Mathf.CeilToInt((float)(tempItemDatas.Count - pageManage.pageTotal) / pageManage.lineCount) <= 0 ? 1 : Mathf.CeilToInt((float)(tempItemDatas.Count - pageManage.pageTotal) / pageManage.lineCount) + 1;
        pageManage.currentPage = 1;
        ShowCurrentPage(pageManage.currentPage);
    }


    
    private void ShowCurrentPage(int page)
    {
        // For example, page 3 with lineCount 1 starts at entry 2 and fills slots with entries 2, 3
        // and 4 until the slots or the entries run out.
        int tempIndex=(page - 1) * lineCount;
        bool isTipRefreshed = false;
        int i = 0;
        for (; i < itemList.Count; i++)
        {
            int itemIndex = tempIndex+ i;
            if(itemIndex >= tempItemDatas.Count)
             break;
            PickUPItemData itemData = itemList[i] as PickUPItemData;
            ArrayList tempData = (ArrayList)tempItemDatas[itemIndex];//id num
            int itemID = int.Parse((string)tempData[0]);
            int itemNum = int.Parse((string)tempData[1]);
           
            // ID -1 is money: the item part is hidden, and the gold display shows the count.
            if (itemID == -1)
            {
                itemData.itemObj.SetActive(false);
                itemData.goldObj.SetShopGlod(itemNum, false);
                itemData.goldObj.gameObject.SetActive(true);
            }
            else
            {
                ItemInfo info = Main.dataMgr.itemData.GetItemInfo(itemID);
                // An unknown item ID leaves that slot empty.
                if (info == null)
                {
                    itemData.itemObj.SetActive(false);
                    itemData.goldObj.gameObject.SetActive(false);
                    continue;
                }
                itemData.itemIcon = info.szIcon;
                itemData.itemName = info.szName;
                itemData.itemID = itemID;
                itemData.itemCount = itemNum;
                itemData.itemNameLa.text = GetItemName(itemData.itemName) + " * " + itemNum;
                itemData.itemIconSp.spriteName = itemData.itemIcon;
                itemData.itemObj.SetActive(true);
                itemData.goldObj.gameObject.SetActive(false);
                GameUIItemDate guiItemData = itemData.itemDrag.GetItemData();
                guiItemData.itemID = info.nID;
                guiItemData.itemName = info.szName;
                guiItemData.itemIcon = info.szIcon;
                // iconSp is the same sprite as itemIconSp, since InitAwake passed it to the drag
                // component. This checked name therefore replaces the raw icon name set above.
                guiItemData.iconSp.spriteName = BagItemManage.CheckAtlasIcon(info.szIcon, "1150");
                guiItemData.iconSp.enabled = true;
                guiItemData.iconSp.MakePixelPerfect();
                guiItemData.bgType = info.eType;
                guiItemData.mBodyPart = info.eBodyPart;
                guiItemData.fCDTime = info.nCDTime;
                // The body-part name lets the body-slot check in OnDrop compare against it.
                guiItemData.itemType = info.eBodyPart.ToString();
                guiItemData.itemMsg = info.szTips;
                guiItemData.needLevel = info.nUseLevel;
                guiItemData.nActorID =info.nActorID;
                guiItemData.eSexType=info.eSexType;
                guiItemData.equipAttributMsg = info.GetEquipAttributeInfo();
                // A pending scroll re-shows the tip for the hovered slot, which now holds a new
                // entry.
                if (isScrollMouse && currItemDragData != null && currItemDragData == itemData.itemDrag)
                {
                    OnHoverItem(currItemDragData.gameObject, true);
                    isTipRefreshed = true;
                }
            }
        }
        //假如未滑动
        if (!isTipRefreshed)
        {
            // Without that refresh, any open tip is hidden and the scroll flag is cleared.
            BagItemTipManage.OnHoverItem(false, null);
            isScrollMouse = false;
        }
        // i counts the slots reached, so slots past the last entry are hidden. A slot skipped for
        // an unknown ID stays active with both of its parts hidden.
        InitItemData(i);
    }

    /// <summary>
    /// 取得物品的等级颜色 名字
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private string GetItemName(string name)
    {
        // The first character picks the colour tag: G or B is stripped and the rest is wrapped,
        // while any other first character keeps the whole name in [ffffff]. For example, "Gsword"
        // becomes [96ff00]sword[-].
        if (name == string.Empty)
            return name;
        string lvColor = name.Substring(0, 1);
        string itemName = name.Substring(1, name.Length - 1);
        string tempName = string.Empty;
        if (lvColor == "G")
        {
            tempName = "[96ff00]" + itemName + "[-]";
        }
        else if (lvColor == "B")
        {
            tempName = "[00DEFF]" + itemName + "[-]";
        }
        else
        {
            tempName = "[ffffff]" + name + "[-]";
        }
        return tempName;
    }
    /// <summary>
    /// 当前页面下一页
    /// </summary>
    /// <param name="go"></param>
    public void OnClickChangeLine(GameObject go)
    {
        // BottomImageButton moves one step forward; any other button moves one step back.
        if (go.name == "BottomImageButton")
        {
            pageManage.MouseClickSetPage(1);
        }
        else
        {
            pageManage.MouseClickSetPage(-1);
        }
    }
    public void SetCurrentPage()
    {
    }

    public void Open()
    {
        this.gameObject.SetActive(true);
        FightUIInterface.OpenUIBGBox(false);
        // The backdrop collider is stretched to the screen so clicks behind the window are caught.
        boxObj.size = new Vector3(Screen.width, Screen.height, boxObj.size.z);
        AudioClip audioClip = Main.assetMgr.queryConstAsset("tanchuerjikuang_S", ABdataType.Sound) as AudioClip;
        if (audioClip != null)
        {
            NGUITools.PlaySound(audioClip, Main.audioMgr.getEffectVolume());
        }
        FightUIInterface.SetItemLayerBoxActive(true);
    }
    public void Close()
    {
        // Clearing the list first lets InitItemData(0) hide every slot and lets PickUpItem start
        // from an empty list.
        this.tempItemDatas.Clear();
        InitItemData(0);
        FightUIInterface.CloseUIBGBox();
        this.gameObject.SetActive(false);
        closeObj.SetActive(true);
        FightUIInterface.StaticSetGameState(GameState.RUNNING);
        FightUIInterface.SetItemLayerBoxActive(false);
    }

    /// <summary>
    /// 确认拾取物品   
    /// </summary>
    public void SurePickUpItem(GameObject go=null)
    {
        if (isBox)
        {
            // ID -1 adds the count as money; any other ID obtains that item in that number.
            for (int i = 0; i < tempItemDatas.Count; i++)
            {
                ArrayList itemObj = (ArrayList)tempItemDatas[i];
                int itemID = int.Parse((string)itemObj[0]);
                int itemNum = int.Parse((string)itemObj[1]);
                if (itemID == -1)
                {
                    Main.itemMgr.ChangeMoney(itemNum);
                }
                else
                {
                    Main.itemMgr.ObtainItem(itemID, itemNum);
                }

            }
            isBox = false;
        }
        else
        {
            Main.dropItemMgr.PickDropBag(dropBag);
        }
        /*
        * 点击拾取该window UI后的点击区域是FightMainUI.OnClickToAST，该方法判断了self/attackTarget/dropTarget是否为NULL。
        * 防止在该方法中调用了FightControlManage.AI.SetAttackTarget/Main.dropItemMgr.PickDropBag而导致的null，都延迟清空显示物品信息。
        */
        if (go == null)
        {
            StartCoroutine(DelayCloseWnd());
        }
        else
        {
            this.Close();
        }
    }

    /// <summary>
    /// 延迟关闭
    /// </summary>
    /// <returns></returns>
    private IEnumerator DelayCloseWnd() 
    {
        yield return new WaitForEndOfFrame();
        this.Close();
    }

    /// <summary>
    /// 拾取该窗口的物品
    /// </summary>
    /// <param name="i_DropBag"></param>
    public void PickUpItem(DropBag i_DropBag)
    {
        closeObj.SetActive(true);
        dropBag = i_DropBag;
        // Money goes first as an ID -1 entry, followed by each dropped item's ID and count.
        if (dropBag.nMoney > 0)
        {
            ArrayList moneyEntry=new ArrayList();
            moneyEntry.Add("-1");
            moneyEntry.Add(dropBag.nMoney.ToString());
            tempItemDatas.Add(moneyEntry);
        }
        for (int i = 0; i < dropBag.arrDropItem.Count; i++)
        {
            DropItemInfo info = (DropItemInfo)dropBag.arrDropItem[i];
            ArrayList idAndNum = new ArrayList();
            idAndNum.Add(info.nItemID.ToString());
            idAndNum.Add( info.nNum.ToString());
            tempItemDatas.Add(idAndNum);
        }
        // A bag with neither money nor items resumes the game without opening the window.
        if (tempItemDatas == null || (tempItemDatas != null && tempItemDatas.Count <= 0))
        {
            FightUIInterface.StaticSetGameState(GameState.RUNNING);
            return;
        }
        Open();
        if (tempItemDatas.Count <= 0)
        {
            pageManage.totalPage = 0;
            pageManage.currentPage = 1;
            return;
        }
        pageManage.totalPage = Mathf.CeilToInt((float)(tempItemDatas.Count - pageManage.pageTotal) / pageManage.lineCount)<=0 ? 1 : Mathf.CeilToInt((float)(tempItemDatas.Count - pageManage.pageTotal) / pageManage.lineCount) + 1;
        pageManage.currentPage = 1;
        ShowCurrentPage(pageManage.currentPage);
    }

}

/// <summary>
/// 拾取物品窗口物品的 精灵 对象 等信息
/// </summary>
public class PickUPItemData
{
    public string itemName;
    public string itemIcon;
    public UILabel itemNameLa;
    public UISprite itemIconSp;
    /// <summary>
    /// 物品的ID
    /// </summary>
    public int itemID;
    /// <summary>
    /// 物品的数量
    /// </summary>
    public int itemCount;
    /// <summary>
    /// 盒子对象
    /// </summary>
    public BoxCollider boxObj;
    /// <summary>
    /// 存储钱到时计数
    /// </summary>
    public UIShowGameGlod goldObj;
    public GameObject itemObj;
    /// <summary>
    /// 父类对象
    /// </summary>
    public GameObject parentObj;
    /// <summary>
    /// 拖拉图标对象
    /// </summary>
    public OneItemDragEvent itemDrag;
}
