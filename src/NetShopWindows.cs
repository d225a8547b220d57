/*
 * Runs an NPC shop window. The top list shows the stock for the current NPC and the right list
 * shows the player's bag items that are not RealItem, along with the gold total and a 3D model of
 * the selected hero. InitAwake must run before Open, because it looks up the lists, the model and
 * the gold label. Open stores the NPC id in the static nShopNpcID, which ShowShopBuyItem reads
 * instead of its parameter, then fills both lists and shows the hero. Close resets the shared
 * UIRoleHeadList selection to 0 and clears the model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NetShopWindows : MonoBehaviour {

    private ShopItemManage buyItemList;
    private ShopItemManage bagItemList;

    private NGUIModelInfo modelInfo;

    private UILabel glodLa;

    private string currUI = "netshop";

    private ArrayList tempDatas = new ArrayList();

    /// <summary>
    /// Static, so the last opened NPC id is shared by every instance and outlives Close.
    /// </summary>
    public static int nShopNpcID = 0;

    public void InitAwake() {
        transform.localPosition = new Vector3(0, 0, 0);

        buyItemList = transform.Find("TopAnchor/BuyItemUI").GetComponent<ShopItemManage>();
        transform.Find("PublicBG/UITitleAnchor/Sprite").gameObject.SetActive(false);
        buyItemList.InitAwake();
        buyItemList.itemUIType = "netShopBuy";

        bagItemList = transform.Find("Right/BagItemUI").GetComponent<ShopItemManage>();
        bagItemList.InitAwake();
        bagItemList.itemUIType = "netShopSell";

        modelInfo = transform.Find("3DRoleModel").GetComponent<NGUIModelInfo>();

        glodLa = transform.Find("PublicBG/GlodUI/GlodLabel").GetComponent<UILabel>();
        glodLa.text = string.Empty;
    }

    public void OnChangeRole() {
        modelInfo.ShowModelToUI(UIRoleHeadList.currHeroID);
    }

    public void Open(int npcId) {
		// This must be set before Display, because ShowShopBuyItem reads this field and ignores
		// the npcID argument.
		nShopNpcID = npcId;
        gameObject.SetActive(true);
        Display(npcId);
        OnChangeRole();
    }
    public void Close() {
        UIRoleHeadList.chooseRoleIndex = 0;
        UIRoleHeadList.currHeroID = 0;
        modelInfo.ClearModel();
        gameObject.SetActive(false);
    }

    public void Display(int npcID) {
        // A hero id of 0 means none is chosen, so the currently controlled actor is used. That
        // gives OnChangeRole a valid id to show.
        if (UIRoleHeadList.currHeroID == 0) {
            UIRoleHeadList.currHeroID = Main.actorMgr.GetCurControlActor().GetID();

        }
        ShowBagItemList(false);
        ShowShopBuyItem();
    }

    private void ShowShopBuyItem() {
        ArrayList myItem = Main.shopMgr.GetShopItemList(nShopNpcID);
        // An empty stock list clears the buy list instead of displaying nothing.
        if (myItem.Count > 0) {
            buyItemList.Display(myItem, currUI, false);
        } else {
            buyItemList.ClearItemData(0);
        }
    }

    private void ShowBagItemList(bool isIntoPage = false) {
        SortedList<int, Item> myItem = Main.itemMgr.GetAllItems();

        // tempDatas is reused across calls, so it is cleared before it is refilled.
        tempDatas.Clear();
        foreach (KeyValuePair<int, Item> item in myItem) {
            Item temp = item.Value;
            // RealItem entries are left out, so the sell list holds only the other item types.
            if (temp.eType == ItemType.RealItem) {
                continue;
            }

            tempDatas.Add(temp);
        }
        bagItemList.Display(tempDatas, currUI, isIntoPage);

        glodLa.text = Main.itemMgr.GetGold().ToString();
    }

    public void FlushBag(bool isIntoPage = false) {
        ShowBagItemList(isIntoPage);
        glodLa.text = Main.itemMgr.GetGold().ToString();
    }
}
