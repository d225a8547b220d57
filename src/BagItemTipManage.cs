/*
 * Shows item tooltips on an NGUI tip panel. Awake indexes each child panel into tipList by the
 * number in its name, blanks its labels, sets their font and hides everything. Awake has to run
 * before any call to the static OnHoverItem, which works through the instance it stores.
 * OnHoverItem picks a layout: equipment and clothing fill slots 0 and 1 through SetMsgToUI, with
 * slot 1 holding a compared item, and other items fill slot 2 through SetOtherMsgToUI. It then
 * places the panel at a given position or beside the mouse, kept on screen, and sets its
 * visibility from the flag.
 */
using UnityEngine;
using System.Collections;

public class BagItemTipManage : MonoBehaviour {
	/// <summary>
	/// Set in Awake; OnHoverItem dereferences it, so a call before Awake has run throws.
	/// </summary>
	private static BagItemTipManage thisTipObj;
	/// <summary>
	/// Size used for mouse placement: OnHoverItem copies tooltipWH1 into it for equipment layouts
	/// and tooltipWH2 for slot 2 before positioning.
	/// </summary>
	private static Vector2 tooltipWH;
    private static Vector2 tooltipWH1;
    private static Vector2 tooltipWH2;

    /// <summary>
    /// Rest positions of OneTip0 and OneTip1, read once in Awake so the two panels can be swapped
    /// and later put back.
    /// </summary>
    private static Vector3 oneTipV3;
    private static Vector3 twoTipV3;
    private static Transform oneTipUI;
    private static Transform twoTipUI;

	/// <summary>
	/// Maps the integer parsed from each child name to that panel's BagTipUIData; the methods here
	/// read keys 0, 1 and 2.
	/// </summary>
	private Hashtable tipList = new Hashtable();
	
	void Awake() {
		thisTipObj = this;
        Transform uitransForm1 = transform.Find("OneTip0/BGSprite");
        // The background's x scale is doubled for the width, e.g. scale (150, 200) gives (300,
        // 200); placement uses half of it for one tip and all of it for two.
        tooltipWH1 = new Vector2(uitransForm1.localScale.x * 2, uitransForm1.localScale.y);
        oneTipV3 = transform.Find("OneTip0").localPosition;
        twoTipV3 = transform.Find("OneTip1").localPosition;
        oneTipUI = transform.Find("OneTip0");
        twoTipUI = transform.Find("OneTip1");

		UIFont labelFont = (UIFont)Resources.Load("SimFont/HeiTi", typeof(UIFont));

        Transform uitransForm = transform.Find("OneTip2/BGSprite");
        // Slot 2 adds 25 to its background's height, e.g. scale (140, 180) gives (280, 205).
        tooltipWH2 = new Vector2(uitransForm.localScale.x * 2, uitransForm.localScale.y + 25);
        for (int kk = 0; kk < transform.childCount; kk++)
        {
			Transform viewTransform = transform.GetChild(kk);
			// Every child must be a six-character prefix followed by an integer, e.g. OneTip2
			// gives key 2; any other name makes int.Parse throw, and two children with the same
			// number make Hashtable.Add throw.
			int index = int.Parse(viewTransform.name.Substring(6,viewTransform.name.Length-6));
			BagTipUIData tipData = new BagTipUIData();
			tipList.Add(index,tipData);
			tipData.itemNameLa = viewTransform.Find("ItemNameUI").GetComponent<UILabel>();
			tipData.haveItemLa = viewTransform.Find("YiZhuangBeiLabel").GetComponent<UILabel>();
			tipData.hurtAttributeLa = viewTransform.Find("HurtAttributeLabel").GetComponent<UILabel>();
			tipData.levelLa = viewTransform.Find("NeedLevelLabel").GetComponent<UILabel>();
			tipData.armTypeLa = viewTransform.Find("JianTypeLabel").GetComponent<UILabel>();
			tipData.itemMsgLa = viewTransform.Find("ItemMessageLabel").GetComponent<UILabel>();
			tipData.itemSp = viewTransform.Find("ItemUI/ItemSprite").GetComponent<UISprite>();
			tipData.tipObj = viewTransform.gameObject;
			tipData.levelLa.text = string.Empty;
			tipData.armTypeLa.text = string.Empty;
			tipData.itemMsgLa.text = string.Empty;
			tipData.itemNameLa.text = string.Empty;
			tipData.haveItemLa.text = string.Empty;
			tipData.hurtAttributeLa.text = string.Empty;

			tipData.levelLa.font = labelFont;
			tipData.armTypeLa.font = labelFont;
			tipData.itemNameLa.font = labelFont;
			tipData.haveItemLa.font = labelFont;
			tipData.itemMsgLa.font = labelFont;
			tipData.hurtAttributeLa.font = labelFont;
			// All slots and the panel itself start hidden; each hover activates only the slots it
			// fills.
			viewTransform.gameObject.SetActive(false);
		}
		gameObject.SetActive(false);
	}
    /// <summary>
    /// Shows the tip when flg is true and hides it otherwise; with flg false the item arguments are
    /// never read, so callers pass null. itemDrag2 is an item shown beside itemDrag for comparison,
    /// a non-zero (x, y, z) replaces the mouse placement as the local position, and isFlush forces
    /// a refill while the panel is visible.
    /// </summary>
    public static void OnHoverItem (bool flg, OneItemDragEvent itemDrag, OneItemDragEvent itemDrag2 = null,float x = 0,float y = 0,float z = 0, bool isFlush = false) {
		if (flg) {
			// A hover while the tip is already visible is ignored unless isFlush asks for new
			// content, so the panel keeps its text and position.
			if (thisTipObj.gameObject.activeSelf && !isFlush) {
				return;
			}
            GameUIItemDate itemData = itemDrag.GetItemData();
            Transform uitransForm = null;
			if (itemData.bgType == ItemType.Equip || 
                itemData.bgType == ItemType.Clothing) {
                (thisTipObj.tipList[2] as BagTipUIData).tipObj.SetActive(false);
				// Slot 0 is marked as the equipped item only when a second item exists; slot 1
				// gets itemDrag2 and hides itself when that is null.
				thisTipObj.SetMsgToUI(itemDrag,0,itemDrag2 != null);
				thisTipObj.SetMsgToUI(itemDrag2,1);

                uitransForm = thisTipObj.transform.Find("OneTip0/BGSprite");
                tooltipWH = tooltipWH1;

                if (itemDrag2 != null) {
                    // 如果有两件物品
                    GameUIItemDate itemData2 = itemDrag2.GetItemData();
                    // This runs after SetMsgToUI, which may already have placed the panels from
                    // the first item's order, so the second item's doubleTipViewOrder wins: bag,
                    // shop and netshop swap the two panels, and any other value keeps them at
                    // rest.
                    switch (itemData2.doubleTipViewOrder)
                    {
                        case "bag":
                            oneTipUI.localPosition = twoTipV3;
                            twoTipUI.localPosition = oneTipV3;
                            break;
                        case "shop":
                            oneTipUI.localPosition = twoTipV3;
                            twoTipUI.localPosition = oneTipV3;
                            break;
                        case "netshop":
                            oneTipUI.localPosition = twoTipV3;
                            twoTipUI.localPosition = oneTipV3;
                            break;
                        default:
                            oneTipUI.localPosition = oneTipV3;
                            twoTipUI.localPosition = twoTipV3;
                            break;
                    }
                }
                else {
                    // With a single item both panels return to their rest positions, undoing a
                    // swap left by an earlier comparison.
                    oneTipUI.localPosition = oneTipV3;
                    twoTipUI.localPosition = twoTipV3;
                }
            }
			else {
                (thisTipObj.tipList[0] as BagTipUIData).tipObj.SetActive(false);
                (thisTipObj.tipList[1] as BagTipUIData).tipObj.SetActive(false);
                thisTipObj.SetOtherMsgToUI(itemDrag);

                tooltipWH = tooltipWH2;
			}

            Vector3 boundsV3 = new Vector3(x,y,z);
            // A zero vector means follow the mouse, so an explicit position of exactly (0, 0, 0)
            // cannot be requested.
            if (boundsV3 != Vector3.zero)
            {
                thisTipObj.transform.localPosition = boundsV3;
            }
            else
            {

                // Mouse coordinates are shifted by half the screen so the origin is the screen
                // centre, and the tip is then kept off the right edge. E.g. on 1280x720 with the
                // mouse at x 1200 and one 300-wide tip, xx = 1200 - 640 + 15 = 575, and 575 + 150
                // > 640 clamps it to 490.
                float leftWidth = itemDrag2 == null ? tooltipWH.x / 2f : tooltipWH.x;
                float xx = Input.mousePosition.x - Screen.width / 2 + 15;
                float yy2 = itemDrag2 == null ? 0f : 25f;
                float yy = Input.mousePosition.y - Screen.height / 2;
                if (xx + leftWidth > Screen.width / 2)
                {
                    xx = Screen.width / 2 - leftWidth;
                }
                float yy3 = 0;
                if (itemData.bgType == ItemType.Equip || itemData.bgType == ItemType.Clothing)
                {
                    if (itemDrag2 == null)
                    {
                        yy3 = 25f;
                    }

                }

                // A tip that would pass the bottom edge is lifted so its full height fits; a
                // single equipment tip gets 25 more through yy3. E.g. height 200, mouse y 100,
                // screen height 720: 100 - 200 < 0, so yy = 200 - 360 + 0 + 25 = -135.
                if (Input.mousePosition.y - tooltipWH.y - yy2 < 0)
                {
                    yy = tooltipWH.y - Screen.height / 2 + yy2 + yy3;
                }
                // z is set to -1 only for mouse placement; an explicit position keeps its own z.
                thisTipObj.transform.localPosition = new Vector3(xx, yy, -1);


            }
		}
		// Runs for either flag, so a call with flg false hides the whole panel whatever it holds.
		thisTipObj.gameObject.SetActive(flg);
	}

	//物品信息的类型有更多的扩展可能，所以另写函数
	private void SetOtherMsgToUI(OneItemDragEvent itemDrag) {
		BagTipUIData tipData = tipList[2] as BagTipUIData;
		GameUIItemDate itemData = itemDrag.GetItemData();
        string str = string.Empty;
		string nameStr = string.Empty;
		if (itemData.bgType == ItemType.SkillBook) {
			switch (itemData.nActorID) {
				case 10100:
					str = Localization.Localize("UIActorList-YeLvLi");
					break;
				case 10200:
					str = Localization.Localize("UIActorList-ZhaoHeXian");
					break;
				case 10300:
					str = Localization.Localize("UIActorList-YangBuFan");
					break;
				case 10400:
					str = Localization.Localize("UIActorList-YeLvQing");
					break;
				case 10500:
					str = Localization.Localize("UIActorList-WenSiJiu");
					break;
			}
			if (itemData.nActorID == UIRoleHeadList.currHeroID || itemData.isPickUPWnd) {
                nameStr = "[ffffff]" + Localization.Localize("BagItemTipManage-only") + str + "[-]\n";
			}
			else {
                nameStr = "[ff0000]" + Localization.Localize("BagItemTipManage-only") + str + "[-]\n";
			}
			tipData.itemMsgLa.transform.localPosition = new Vector3(-92.5f,-17.4f,-15);	
		}
		else {
			tipData.itemMsgLa.transform.localPosition = new Vector3(-92.5f,-1.9f,-15);	
		}
        
		tipData.itemNameLa.text = GetItemName(itemData.itemName);
		tipData.itemMsgLa.text = itemData.itemMsg;
		// Items without a restriction line get an empty level label, and the message moves up to y
		// 24, overriding the -1.9 set above.
		if (nameStr != string.Empty) {
			// The cooldown line shows only when there is a cooldown.
			tipData.levelLa.text = nameStr + (itemData.fCDTime <= 0 ? string.Empty : Localization.Localize("BagItemTipManage-time") + itemData.fCDTime + "S");
		}
		else {
			tipData.levelLa.text = string.Empty;
			tipData.itemMsgLa.transform.localPosition = 
				new Vector3(tipData.itemMsgLa.transform.localPosition.x,24.0f,tipData.itemMsgLa.transform.localPosition.z);
		}
		tipData.tipObj.SetActive(true);
		tipData.itemSp.spriteName = itemData.iconSp.spriteName;
	}
	
	//给物品名字添加颜色
	private string GetItemName(string name) {
		if (name == string.Empty) {
			return name;
		}
		string str = name.Substring(0,1);
		string nameStr = name.Substring(1,name.Length-1);
		string nStr = string.Empty;
		if (str == "G") {
			nStr = "[96ff00]" + nameStr + "[-]";
		}
		else if (str == "B") {
			nStr ="[00DEFF]" + nameStr + "[-]";
		}
		else {
			nStr = "[ffffff]" + name + "[-]";
		}
		return nStr;
	}
	
	//成装备或身体部件设置在bagTip里的数据
	private void SetMsgToUI(OneItemDragEvent itemDrag,int index, bool isShowDouble = false) {
		BagTipUIData tipData = tipList[index] as BagTipUIData;
		if (itemDrag == null) {
			tipData.tipObj.SetActive(false);
			return;
		}
		
		tipData.tipObj.SetActive(true);
		GameUIItemDate itemData = itemDrag.GetItemData();
		tipData.itemSp.spriteName = itemData.iconSp.spriteName;

		if (isShowDouble) {
			tipData.haveItemLa.text = Localization.Localize("BagItemTipManage-yiZB");

            switch (itemData.doubleTipViewOrder)
            {
                case "bag":
                    oneTipUI.localPosition = twoTipV3;
                    twoTipUI.localPosition = oneTipV3;
                    break;
                case "shop":
                    oneTipUI.localPosition = twoTipV3;
                    twoTipUI.localPosition = oneTipV3;
                    break;
                case "netshop":
                    oneTipUI.localPosition = twoTipV3;
                    twoTipUI.localPosition = oneTipV3;
                    break;
                default:
                    oneTipUI.localPosition = oneTipV3;
                    twoTipUI.localPosition = twoTipV3;
                    break;
            }
		}
		else {
			tipData.haveItemLa.text = string.Empty;
		}
		tipData.itemNameLa.text = GetItemName(itemData.itemName);
		// The type label comes from the actor for weapons and from the itemType string for other
		// gear.
		if (itemData.mBodyPart == BodyPart.DoubleHandWuQi || itemData.mBodyPart == BodyPart.WuQi) {
			switch (itemData.nActorID) {
				case 10100:
					tipData.armTypeLa.text = Localization.Localize("BagItemTipManage-danshouJian");
					break;
				case 10200:
					tipData.armTypeLa.text = Localization.Localize("BagItemTipManage-dao");
					break;
				case 10300:
					tipData.armTypeLa.text = Localization.Localize("BagItemTipManage-dajian");
					break;
				case 10400:
					tipData.armTypeLa.text = Localization.Localize("BagItemTipManage-shuangdao");
					break;
				case 10500:
					tipData.armTypeLa.text = Localization.Localize("BagItemTipManage-anqi");
					break;
			}
		}
        else if (itemData.itemType == "GuaZhui") {
            tipData.armTypeLa.text = Localization.Localize("BagItemTipManage-xiangliang");
        }
        else if (itemData.itemType == "HuJia") {
            tipData.armTypeLa.text = Localization.Localize("BagItemTipManage-yizhuang");
        }
        else if (itemData.itemType == "XieZi") {
            tipData.armTypeLa.text = Localization.Localize("BagItemTipManage-xielv");
        }
        else if (itemData.itemType == "YaoDai") {
            tipData.armTypeLa.text = Localization.Localize("BagItemTipManage-yaodai");
        }
        else if (itemData.itemType == "ZhiHuan") {
            tipData.armTypeLa.text = Localization.Localize("BagItemTipManage-jiezhi");
        }
        else if (itemData.itemType == "ShiZhuang")
        {
            tipData.armTypeLa.text = Localization.Localize("BagItemTipManage-shizhuang");
        }
        // Built without colour here; the colour is added once the restriction line is worked out
        // below.
        string needLevelStr = Localization.Localize("BagItemTipManage-xuyao") + itemData.needLevel + Localization.Localize("BagItemTipManage-ji") + string.Empty;
		string stren = string.Empty;
		string onlyStr = string.Empty;
		// Restriction line: weapons name their actor, white for the current hero or the pickup
		// window and red otherwise. Female gear is red when the current hero is 10100, 10200 or
		// 10300, and male gear is red for 10400 or 10500, unless shown in the pickup window. Other
		// items get no line.
		if (itemData.mBodyPart == BodyPart.WuQi || itemData.mBodyPart == BodyPart.DoubleHandWuQi) {
			switch (itemData.nActorID) {
				case 10100:
					stren = Localization.Localize("UIActorList-YeLvLi");
					break;
				case 10200:
					stren = Localization.Localize("UIActorList-ZhaoHeXian");
					break;
				case 10300:
					stren = Localization.Localize("UIActorList-YangBuFan");
					break;
				case 10400:
					stren = Localization.Localize("UIActorList-YeLvQing");
					break;
				case 10500:
					stren = Localization.Localize("UIActorList-WenSiJiu");
					break;
			}
			if (itemData.nActorID == UIRoleHeadList.currHeroID || itemData.isPickUPWnd) {
				onlyStr = "[ffffff]" + Localization.Localize("BagItemTipManage-only") + stren + "[-]";
			}
			else {
				onlyStr = "[ff0000]" + Localization.Localize("BagItemTipManage-only") + stren + "[-]";
			}
		}
		else if (itemData.eSexType == SexType.Female) {
			stren = Localization.Localize("BagItemTipManage-nv");
			if (UIRoleHeadList.currHeroID == 10100 ||UIRoleHeadList.currHeroID == 10200 || UIRoleHeadList.currHeroID == 10300) {
				if (!itemData.isPickUPWnd) {
					onlyStr = "[ff0000]" + Localization.Localize("BagItemTipManage-only") + stren + "[-]";
				}
				else {
					onlyStr = "[ffffff]" + Localization.Localize("BagItemTipManage-only") + stren + "[-]";
				}
			}
			else {
				onlyStr = "[ffffff]" + Localization.Localize("BagItemTipManage-only") + stren + "[-]";
			}
		}
		else if (itemData.eSexType == SexType.Male) {
			stren = Localization.Localize("BagItemTipManage-nan");
			if (UIRoleHeadList.currHeroID == 10400 ||UIRoleHeadList.currHeroID == 10500) {
				if (!itemData.isPickUPWnd) {
					onlyStr = "[ff0000]" + Localization.Localize("BagItemTipManage-only") + stren + "[-]";
				}
				else {
					onlyStr = "[ffffff]" + Localization.Localize("BagItemTipManage-only") + stren + "[-]";
				}
			}
			else {
				onlyStr = "[ffffff]" + Localization.Localize("BagItemTipManage-only") + stren + "[-]";
			}
		}

		// The level line turns red when the item needs more than the role's level, e.g. needLevel
		// 30 against roleLevel 25, except in the pickup window, where it stays white.
		if(itemData.needLevel > itemData.roleLevel && !itemData.isPickUPWnd) {
			needLevelStr = "[ff0000]" + needLevelStr + "[-]";
		}
		else {
			needLevelStr = "[ffffff]" + needLevelStr + "[-]";
		}

        // Equipment slots show all their text in levelLa, so the message and attribute labels are
        // cleared and nothing from a previous item stays.
        tipData.itemMsgLa.text = string.Empty;
        tipData.hurtAttributeLa.text = string.Empty;
		string sexStr = onlyStr == string.Empty ? string.Empty : onlyStr + "\n";
		// With no attributes only a line break goes in, so the message still starts on its own
		// line.
		string equipAttributMsg = itemData.equipAttributMsg == string.Empty ? "\n" : "\n[00ff00]" + itemData.equipAttributMsg + "[-]\n";
		// The block runs level line, optional restriction line, optional green attributes, then
		// the item message in a fixed colour.
		tipData.levelLa.text = needLevelStr + "\n" + sexStr + equipAttributMsg + "[D2B4A0]" + itemData.itemMsg + "[-]";
	}
}

/// <summary>
/// Widgets of one tip panel, found once in Awake from the panel's children and rewritten on each
/// hover.
/// </summary>
public class BagTipUIData {
	public UILabel itemNameLa = null;
	public UILabel haveItemLa = null;
	public UILabel hurtAttributeLa = null;
	public UILabel itemMsgLa = null;
	public UILabel armTypeLa = null;
	public UILabel levelLa = null;
	public GameObject tipObj = null;
	public UISprite itemSp = null;
    public Vector2 tooltipWH;
}
