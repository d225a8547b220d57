/*
 * Drives one NGUI item slot that can be clicked, hovered and dragged onto other slots. Each
 * gesture is forwarded as a SendMessage to the receiver and method names held in its
 * GameUIItemDate. Dragging runs on static state: OnDrag makes the slot's sprite the dragged one,
 * and UpdateCursor hides it and puts its icon on the cursor. OnDrop on the slot under the pointer
 * then takes, swaps or returns the icon, and OnPress(false) on the source ends the drag. Every
 * slot's Update reads the static mouseState to pick the cursor shape, and InitAwake must run
 * before the slot gets input.
 */
using UnityEngine;
using System.Collections;

public class OneItemDragEvent : MonoBehaviour
{
    public bool isKJL=false;
    /// <summary>
    /// The sprite being dragged, shared by every slot, or null when no drag is running. Each
    /// assignment is followed by UpdateCursor so the cursor, the hidden source sprite and the drag
    /// flags stay in step.
    /// </summary>
    static UISprite mDraggedItem;
    /// <summary>
    /// True after the pointer has left this slot. On release it separates a release over the source
    /// slot from a release elsewhere.
    /// </summary>
    bool isHoverFalse=false;
    /// <summary>
    /// Name of the dragged sprite, stored by UpdateCursor and used by the swap branch of OnDrop.
    /// </summary>
    static string saveDragIcon;
    UISprite itemSprite;
    GameUIItemDate itemDatas;
    public  BodyPart chooseItemType;
    public static bool isDraging = false;
    /// <summary>
    /// When false, the slot neither starts nor accepts a drag, and its Update skips cursor changes.
    /// </summary>
    public bool isCanDrag = true;
    /// <summary>
    /// When true, the source sprite is hidden while it is dragged. When false, OnDrop on this slot
    /// accepts only an icon identical to its own.
    /// </summary>
    public bool isPublicDrag= true;
    /// <summary>
    /// Written by the hover and drag code and read by Update, which turns RollOut and Up into
    /// Default after one cursor change.
    /// </summary>
    public static UIDragMouseState mouseState;
    //保存当前拖动的技能晶石item
    public static OneItemDragEvent currDragItemData = null;
    /// <summary>
    /// OnDrag fires on every pointer move and calls UpdateCursor each time, so this flag lets the
    /// pick-up clip play only once per drag.
    /// </summary>
    static bool isUpDragSound = false;

    /// <summary>
    /// 生成自定义的item类型数据结构
    /// </summary>
    public void InitAwake(UISprite sp = null)
    {
        itemDatas = new GameUIItemDate();
        // A caller may pass its own sprite, as PickUpItemWindow does; otherwise a child named
        // ItemSprite is required. An enabled sprite is what marks the slot as holding an item.
        itemSprite =sp==null? transform.Find("ItemSprite").GetComponent<UISprite>():sp;
        itemDatas.iconSp = itemSprite;
        itemSprite.enabled = false;
        itemDatas.itemdragObj = this;
        //记录当前拖动的 键晶栏的按钮事件的
        currDragItemData =this;
    }

    public void AddItemDataToList(string icon)
    {
        this.transform.gameObject.SetActive(true);
        itemDatas.itemIcon = icon;
        itemDatas.itemMsg = string.Empty;
        itemDatas.itemName = string.Empty;
        itemDatas.itemType =string.Empty;
        itemDatas.itemID = 0;
        itemDatas.bCanUse = false;
        // An empty icon leaves the sprite hidden, so the slot ignores clicks, hovers and drags.
        if (itemDatas.itemIcon != string.Empty)
        {
            itemSprite.enabled = true;
        }
    }

    public void InitItemData()
    {
        itemSprite.enabled = false;
        this.transform.gameObject.SetActive(false);
    }

    public GameUIItemDate GetItemData()
    {
        return itemDatas;
    }

    void SendEvent(GameObject eventObj, string funName)
    {
        if (eventObj != null && !string.IsNullOrEmpty(funName))
        {
            eventObj.SendMessage(funName, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnClick()
    {
        if (itemSprite != null && itemSprite.enabled)
        {
            itemDatas.buttonIndex = UICamera.currentTouchID;
            SendEvent(itemDatas.eventObj, itemDatas.onClickName);
        }
    }

    void OnDoubleClick()
    {
        if (itemSprite != null && itemSprite.enabled)
        {
            SendEvent(itemDatas.eventObj, itemDatas.onDoubleClickName);
        }
    }

    void OnPress(bool isPress)
    {
        if (!isPress)
        {
            // The pointer is still over the source slot, so the icon goes back home and the
            // receiver gets itemUpHomeEvent, then onPressFalseClickName.
            if (!isHoverFalse && mDraggedItem != null)
            {
                mDraggedItem.enabled = true;
                SendEvent(itemDatas.eventObj, itemDatas.itemUpHomeEvent);
                mDraggedItem = null;
                UpdateCursor();
                SendEvent(itemDatas.eventObj, itemDatas.onPressFalseClickName);
            }
            else if (mDraggedItem != null && UICamera.lastHit.collider != null)
            {
                // No drop took the item, so its slot shows it again.
                mDraggedItem.enabled = true;
                //脱装备后丢弃处理
                if (Main.itemMgr.CanMoveToShortcutItem(itemDatas.bgType) || itemDatas.itemType == "skill")
                {
                    // Shortcut-capable items and skills released over a collider whose name lacks
                    // OneDaoJuLanItem are discarded. Over such a slot, the fallback below ends the
                    // drag.
                    if (!UICamera.lastHit.collider.name.Contains("OneDaoJuLanItem"))
                    {
                        FightUIInterface.OnDicscardItem(this);
                        mDraggedItem = null;
                        UpdateCursor();
                        SendEvent(itemDatas.eventObj, itemDatas.onPressFalseClickName);
                    }
                }
                else if (itemDatas.bgType == ItemType.Equip)
                {
                    // Equipment dragged from a slot whose parent name contains OnlyArm and
                    // released outside one is taken off via itemUpEquit. From other slots, the
                    // drag simply ends.
                    if ((UICamera.lastHit.collider.name.Contains("OnlyArm") == false) && mDraggedItem.transform.parent.name.Contains("OnlyArm"))
                    {
                        mDraggedItem = null;
                        UpdateCursor();
                        SendEvent(itemDatas.eventObj, itemDatas.itemUpEquit);
                    }
                    else if ((UICamera.lastHit.collider.name.Contains("OnlyArm") == false))
                    {
                        mDraggedItem = null;
                        UpdateCursor();
                    }
                }
                else if (itemDatas.bgType == ItemType.AttackItem)
                {
                        mDraggedItem = null;
                        UpdateCursor();
                        SendEvent(itemDatas.eventObj, itemDatas.onPressFalseClickName);
                }
                else if (itemDatas.itemUIType == "buy"||itemDatas.itemUIType== "sell" || itemDatas.itemUIType == "netShopBuy"
                    || itemDatas.itemUIType == "netShopSell")
                {
                    mDraggedItem = null;
                    UpdateCursor();
                    SendEvent(itemDatas.eventObj, itemDatas.itemDiscardEvent);
                }
            }
            // A release that no branch above took, such as one over nothing, ends the drag too.
            if (mDraggedItem != null)
            {
                mDraggedItem.enabled = true;
                mDraggedItem = null;
                UpdateCursor();
            }
            isDraging = false;
        }
    }

    IEnumerator DelayAddItem(float time)
    {
        yield return new WaitForSeconds(time);
        itemSprite.enabled = true;
    }

    void OnDrop(GameObject go)
    {
        if (mDraggedItem != null && isCanDrag)
        {
            itemDatas.oldItemDragObj = mDraggedItem.transform.parent.GetComponent<OneItemDragEvent>();
            if (!isPublicDrag)
            {
                // A private slot keeps only its own icon: the same sprite dropped back stays, and
                // a source slot flagged isKJL is told to discard. Any other icon returns to its
                // source.
                if (mDraggedItem.spriteName == itemSprite.spriteName)
                {

                    itemSprite.enabled = false;
                    if (itemDatas.oldItemDragObj.isKJL)
                    {
                        SendEvent(itemDatas.eventObj, itemDatas.itemDiscardEvent);
                    }
                    mDraggedItem = null;
                    UpdateCursor();
                    itemSprite.enabled = true;
                }
                else
                {
                    mDraggedItem.enabled = true;
                    mDraggedItem = null;
                    UpdateCursor();
                }
            }
            else if (chooseItemType != BodyPart.None)
            {
                // Body-part slot: the dragged item's itemType string must equal this slot's enum
                // name to send itemUpRoleBody. Otherwise the source icon is shown again.
                OneItemDragEvent dragItem = itemDatas.oldItemDragObj;
                if (chooseItemType.ToString() == dragItem.itemDatas.itemType && chooseItemType.ToString() != "None")
                {
                    itemSprite.enabled = false;
                    SendEvent(itemDatas.eventObj, itemDatas.itemUpRoleBody);
                    itemSprite.enabled = true;
                }
                else if (chooseItemType.ToString() != dragItem.itemDatas.itemType)
                {
                    dragItem.itemSprite.enabled = true;
                }
            }
            else
            {
                // Empty target: it copies the dragged sprite name while the source sprite stays
                // hidden, so the icon moves.
                if (!itemSprite.enabled)
                {
                    itemSprite.spriteName = mDraggedItem.spriteName;
                    itemSprite.enabled = true;
                    if (isKJL)
                    {
                        SendEvent(itemDatas.eventObj, itemDatas.itemAcceptUpEvent);
                    }
                }
                else if(isKJL|| mDraggedItem.transform.parent.GetComponent<OneItemDragEvent>().isKJL)
                {
                    //对于键晶栏的东西是交换位置  对于工具和装备栏需要卸载或者穿上
                    //针对键晶栏物品拖动产生残影问题临时解决方案：当替换的东西图标相同的时候缓一点时间再显示换过来的图标
                    if (itemSprite.spriteName == mDraggedItem.spriteName && itemSprite.enabled)
                    {
                        StartCoroutine(DelayAddItem(0.05f));
                        // Hiding the sprite here also makes the itemAcceptUpEvent check below fail
                        // when both icons match.
                        itemSprite.enabled = false;
                    }
                    itemSprite.spriteName = mDraggedItem.spriteName;
                    mDraggedItem = null;
                    UpdateCursor();
                    if (itemSprite != null && itemSprite.enabled)
                    {
                        SendEvent(itemDatas.eventObj, itemDatas.itemAcceptUpEvent);
                    }
                }
                else if (mDraggedItem.transform.parent.GetComponent<OneItemDragEvent>().isPublicDrag == false)
                {
                    mDraggedItem = null;
                    UpdateCursor();
                }
                else if (mDraggedItem.spriteName != itemSprite.spriteName)
                {
                    mDraggedItem.spriteName = this.itemSprite.spriteName;
                    mDraggedItem.enabled = true;
                    itemSprite.spriteName = saveDragIcon;
                    itemSprite.enabled = true;
                    saveDragIcon = string.Empty;
                }
                else
                {
                    mDraggedItem.enabled = true;
                }
            }
            mDraggedItem = null;
            UpdateCursor();
        }
        else if (mDraggedItem != null && !isCanDrag)
        {
            mDraggedItem.enabled = true;
            mDraggedItem = null;
            UpdateCursor();
        }
    }

    void OnDrag(Vector2 v2)
    {
        if (itemDatas == null)
           return;
       // itemStartDragEvent fires on every drag move, even from an empty or locked slot.
       // itemDragHaveItemEvent fires only when a drag can start.
       SendEvent(itemDatas.eventObj, itemDatas.itemStartDragEvent);
       
        if (!itemSprite.enabled || !isCanDrag)
            return;
        SendEvent(itemDatas.eventObj, itemDatas.itemDragHaveItemEvent);
        mDraggedItem = itemSprite;
        UpdateCursor();
    }
    void OnHover(bool isHover)
    {
        isHoverFalse = !isHover;
        if (itemSprite != null && itemSprite.enabled)
        {
            if (isHover)
                SendEvent(itemDatas.eventObj, itemDatas.onHoverTrueEvent);
            else
                SendEvent(itemDatas.eventObj, itemDatas.onHoverFalseEvent);

            // A filled, draggable slot under the pointer asks for the drag-hover cursor; otherwise
            // the default cursor is requested.
            if (isHover && isCanDrag)
            {
                mouseState = UIDragMouseState.MouseRollOver;
            }
            else
            {
                mouseState = UIDragMouseState.MouseRollOut;
            }
        }
    }
    

    void UpdateCursor()
    {
        string clipName = string.Empty;
        if (mDraggedItem != null)
        {
            UICursor.Set(mDraggedItem.atlas, mDraggedItem.spriteName);
            saveDragIcon = mDraggedItem.spriteName;
            if (isPublicDrag)
            {
                mDraggedItem.enabled = false;
            }
            // A drag opens the backdrop box if it is hidden.
            if (!FightUIInterface.bgWindow.gameObject.activeSelf) 
            {
                FightUIInterface.OpenUIBGBox(false);
            }
            isDraging = true;
            clipName = "shubiaonianlian_S";
            mouseState = UIDragMouseState.MouseDrag;
        }
        else
        {
            UICursor.Clear();
            if (MiniMapManage.isMiniMapObj())
            {
                FightUIInterface.CloseUIBGBox();
            }
            isDraging = false;
            isUpDragSound = false;
            clipName = "shubiaofangzhi_S";
            mouseState = UIDragMouseState.MouseUp;
        }
        // The pick-up clip plays on the first call of a drag only. The put-down clip plays on
        // every call made without a dragged item.
        if (isUpDragSound && clipName == "shubiaonianlian_S")
        {
            return;
        }
        if (clipName == "shubiaonianlian_S")
        {
            isUpDragSound = true;
        }
        Object tempObj = Main.assetMgr.queryConstAsset(clipName, ABdataType.Sound);
        if (tempObj != null)
        {
            NGUITools.PlaySound(tempObj as AudioClip, Main.audioMgr.getEffectVolume());
        }
    }
   
    /// <summary>
    /// Static way to cancel a drag: the icon is restored in its source, and the cursor is reset
    /// through currDragItemData.
    /// </summary>
    public static void UpDragItem()
    {
        if (mDraggedItem != null)
        {
            mDraggedItem.enabled = true;
            mDraggedItem = null;
            currDragItemData.UpdateCursor();
            mouseState = UIDragMouseState.MouseUp;
        }

    }
    void Update()
    {
        // Every slot runs this, but once one slot turns RollOut or Up into Default, the others
        // return early.
        if (!isCanDrag || mouseState == UIDragMouseState.MouseDefault)
            return;

        if (mouseState == UIDragMouseState.MouseRollOut || mouseState == UIDragMouseState.MouseUp)
        {
            Main.MouseSet.ChangeMousesor(MouseType.Default);
            mouseState = UIDragMouseState.MouseDefault;
        }
        else  if (mouseState == UIDragMouseState.MouseDrag)
        {
            Main.MouseSet.ChangeMousesor(MouseType.TuoDongZhong);
        }
        else if (mouseState == UIDragMouseState.MouseRollOver)
        {
            Main.MouseSet.ChangeMousesor(MouseType.TuoDong);
        }       
    }
}

/// <summary>
/// Per-slot data: item fields plus the receiver object and method names that OneItemDragEvent sends
/// on each gesture.
/// </summary>
public  class  GameUIItemDate
{
    public string itemName;
    public string itemIcon;
    public int itemNum = 0;
    public int itemID;
    public UISprite iconSp;
    public UILabel iconLa;
    public string itemMsg;
    public GameObject eventObj = null;
    public string onClickName;
    public string onDoubleClickName;
    public string itemAcceptUpEvent;
    public string itemDiscardEvent;
    public string itemUpHomeEvent;
    public string itemUpRoleBody;
    public string itemStartDragEvent;
    public string itemDragHaveItemEvent;
    public string itemUpEquit;
    public string onHoverTrueEvent;
    public string onHoverFalseEvent;
    public string onPressFalseClickName;
    public bool bCanUse =false;
    public string itemEquip;
    public bool isHaveItem;
    public float fCDTime = 0;
    public float fCanUseTime = 0;
    public bool isItem;
    public OneItemDragEvent itemdragObj = null;
    /// <summary>
    /// Set by OnDrop to the slot the dragged item came from.
    /// </summary>
    public OneItemDragEvent oldItemDragObj = null;
    public int kjlPos = 0;
    public BodyPart chooseItemType = BodyPart.None;
    public ItemType bgType;
    public int itemPrice= 0;
    public int nActorID= 0;
    public int haveItemNum= 0;
    public BodyPart mBodyPart;
    public ImageNumberSet imgNumObj = null;
   
    public int needLevel = 0;
    public int roleLevel = 0;
    public string equipAttributMsg;
    public TweenPosition posTween = null;
    public int buttonIndex = 0;
    public bool isLockSkill;//技能是否解锁
    public SkillType skillType;
    public bool isActiveSkill = false;
    public float lossMP  = 0;
    public NeiGongType ngType;
    public float attMaxDistance=0;
    public bool isChooseTarget=false;
    /// <summary>
    /// OnDrop compares it with a BodyPart enum name, and OnPress compares it with skill.
    /// PickUpItemWindow fills it from the item's body part.
    /// </summary>
    public string itemType = string.Empty;
    public float tipCDTime=0;
    public string itemUIType;
    public string doubleTipViewOrder;
    public SexType eSexType; //技能的性别类别

    public UISprite  effectSp=null;//特效精灵
    public CustomOneToZeroTween customTween = null;

    //假如该物品来源于拾取窗口的物品
    public bool isPickUPWnd = false;
}
