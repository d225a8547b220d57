/*
 * Drives the shop's buy and sell quantity pop-ups and carries out the trade when the player
 * confirms. Awake stores the instance in the static myShopAlert, finds both OneShopAlert children
 * by name and hides them. Item slots then call SetBuyAlert or SetSellAlert through that static;
 * these store the item ID in static currItemID and fill the pop-up. SureBuyAlert or SureSellAlert
 * reads the chosen quantity back from the static OneShopAlert.itemNumber. The first pop-up opened
 * also writes the localized button and title texts.
 */
using UnityEngine;
using Engine.Utility;


/// <summary>
/// 商店购买，出售 提示
/// </summary>

public class ShopAlertManage : MonoBehaviour {

    /// <summary>
    /// Filled in Awake from children named ShopBuyAlert and ShopSellAlert; if either is missing,
    /// Awake throws when hiding it.
    /// </summary>
    private OneShopAlert buyalert;
    private OneShopAlert sellalert;
	//当前界面
	public static ShopAlertManage myShopAlert;
	//当前物品ID
	private static int currItemID;
	
	public PopUpWindowManage popWnd;

    /// <summary>
    /// Written only by SetBuyAlert, yet SetSellAlert reads it too, so the sell pop-up gets the flag
    /// of the last buy pop-up, or false before any.
    /// </summary>
    private bool isNetShop;

    /// <summary>
    /// True after Awake until SetChinaText has run once, which makes the localization a one-time
    /// step.
    /// </summary>
    private bool isInit=false;
	
	void Awake()
	{
		myShopAlert = this;

        isInit = true;

        Transform[] child = transform.GetComponentsInChildren<Transform>();

        foreach (Transform tem in child)
        {
            if (tem.name == "ShopBuyAlert")
            {
                buyalert = tem.GetComponent<OneShopAlert>();
            }
            else if (tem.name == "ShopSellAlert")
            {
                sellalert = tem.GetComponent<OneShopAlert>();
            }
        }

		buyalert.gameObject.SetActive(false);
		sellalert.gameObject.SetActive(false);
	}

    /// <summary>
    /// Reads the static instance, so Awake must have run first.
    /// </summary>
    public static bool IsOpenAlertWnd()
    {
        if (myShopAlert.buyalert.gameObject.activeSelf
            || myShopAlert.sellalert.gameObject.activeSelf)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置界面文字
    /// </summary>
    private void SetChinaText()
    {
        if (!isInit)
        {
            //不用重复赋值
            return;
        }
        
        buyalert.transform.Find("BuyButton/Label").GetComponent<UILabel>().text = Localization.Localize("ShopAlertManage-Buy");
        buyalert.transform.Find("CloseBtn/Label").GetComponent<UILabel>().text = Localization.Localize("ShopAlertManage-cancel");
        buyalert.transform.Find("BuyLabel").GetComponent<UILabel>().text = Localization.Localize("ShopAlertManage-BuyTitle");

        sellalert.transform.Find("BuyButton/Label").GetComponent<UILabel>().text = Localization.Localize("ShopAlertManage-Sell");
        sellalert.transform.Find("CloseBtn/Label").GetComponent<UILabel>().text = Localization.Localize("ShopAlertManage-cancel");
        sellalert.transform.Find("BuyLabel").GetComponent<UILabel>().text = Localization.Localize("ShopAlertManage-SellTitle");

        isInit = false;
    }
	

	/// <summary>
	/// sets the buy alert.
	/// </summary>
	public void SetBuyAlert(int itemID,string iconName, int mostValue, int onePrice,string itemName,bool isNetShops=false)
	{
		Item item = Main.itemMgr.GetItem(itemID);
        isNetShop = isNetShops;

        // Stacks cap at 99 here: holding 40 gives 59 more to buy, and no bag item gives 99.
        // Holding 99 gives 0, which stops below with the bag-full prompt.
        int remainNum = item == null ? 99 : 99 - item.nNum;

        if (remainNum == 0)
        {
            FightUIInterface.ShowPromptText(Localization.Localize("ShopAlertManage-ItemFull"), 3, 2f);
            return;
        }
        // Runs before the pop-up is shown, so the first pop-up opened already carries its
        // localized labels.
        SetChinaText();

        buyalert.gameObject.SetActive(true);
		currItemID = itemID;
        buyalert.SetCurrentData(iconName, remainNum, onePrice, itemName,isNetShops);
        buyalert.SetDefaultOnePos(remainNum, onePrice);
	}
	
	/// <summary>
	/// 设置卖出提示
	/// </summary>
	public void SetSellAlert(int itemID,string iconName, int mostValue, int onePrice,string itemName)
	{
        SetChinaText();

		sellalert.gameObject.SetActive(true);
		currItemID = itemID;
        // The sell cap is the caller's mostValue, which ShopItemManage passes as the amount held.
        sellalert.SetCurrentData(iconName, mostValue, onePrice, itemName,isNetShop);
        sellalert.SetMaxValue(mostValue, onePrice);
	}
	
	/// <summary>
	/// 退出购买提示界面
	/// </summary>
	public void ExitBuyAlert()
	{
        buyalert.InitAlertUI();
		buyalert.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 退出出售提示界面
	/// </summary>
	public void ExitSellAlert()
	{
        sellalert.InitAlertUI();
		sellalert.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 确认购买
	/// </summary>
	public void SureBuyAlert()
	{
		// The pop-up hides before the purchase, whatever its result. Both branches buy
		// OneShopAlert.itemNumber of currItemID. They differ in which bag list is redrawn, and
		// only the ordinary shop shows a prompt when BuyItem returns false.
		buyalert.gameObject.SetActive(false);

        if (isNetShop)
        {
            bool isFlash = Main.itemMgr.BuyItem(currItemID, OneShopAlert.itemNumber);

            if (isFlash)
            {
                FightUIInterface.ShowPromptText(Localization.Localize("ShopAlertManage-BuyItemSuccess"), 1, 2f);
               FightUIInterface.FlushNetShopBag(true);
            }
        }
        else
        {
            bool isFlash = Main.itemMgr.BuyItem(currItemID, OneShopAlert.itemNumber);
            if (isFlash)
            {
                FightUIInterface.ShowPromptText(Localization.Localize("ShopAlertManage-BuyItemSuccess"), 1, 2f);
                ShopWindow.shopWnd.FlushBagList(true);
            }
            else {
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-yinliangBuZu"), 2, 2f);
            }
        }
	}

	/// <summary>
	/// 确认出售
	/// </summary>
	public void SureSellAlert()
	{
		sellalert.gameObject.SetActive(false);

		// Sells to the NPC in ShopWindow.nShopNpcID; on success the shop's bag list is redrawn,
		// otherwise a failure prompt is shown.
		bool isFlash = Main.itemMgr.SellItem(ShopWindow.nShopNpcID, currItemID,OneShopAlert.itemNumber);

        if (isFlash)
        {
            FightUIInterface.ShowPromptText(Localization.Localize("ShopAlertManage-SellItemSuccess"), 1, 2f);
			ShopWindow.shopWnd.FlushBagList(true);
		}
        else
        {
            FightUIInterface.ShowPromptText(Localization.Localize("ShopAlertManage-SellItemLose"), 2, 2f);
		}
	}
}
