using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// NPC商店 ("NpcShopPanel"): the NPC's stock priced in silver beside the bag's sellable items and
/// the silver held. Children: "TopAnchor/BuyItemUI", "Right/BagItemUI" (ShopItemManage),
/// "3DRoleModel" (NGUIModelInfo), "Money" (UIShowGameGlod).
/// </summary>
public class ShopWindow : MonoBehaviour
{
	public static ShopWindow shopWnd;
	//当前商店NPC (read by the sell price and the sell dialog)
	public static int nShopNpcID = 0;

	private ShopItemManage buyItemList;
	private ShopItemManage bagItemList;
	private NGUIModelInfo modelInfo;
	private UIShowGameGlod moneyUI;

	private string currUI = "shop";
	private ArrayList shopDatas = new ArrayList();
	private ArrayList bagDatas = new ArrayList();

	public void InitAwake()
	{
		shopWnd = this;
		transform.localPosition = Vector3.zero;

		buyItemList = transform.Find("TopAnchor/BuyItemUI").GetComponent<ShopItemManage>();
		buyItemList.InitAwake();
		buyItemList.itemUIType = "buy";

		bagItemList = transform.Find("Right/BagItemUI").GetComponent<ShopItemManage>();
		bagItemList.InitAwake();
		bagItemList.itemUIType = "sell";

		modelInfo = transform.Find("3DRoleModel").GetComponent<NGUIModelInfo>();
		moneyUI = transform.Find("Money").GetComponent<UIShowGameGlod>();
	}

	public void Open(int npcID)
	{
		// Set first: the sell prices read it while the bag list is drawn
		nShopNpcID = npcID;
		gameObject.SetActive(true);
		if (UIRoleHeadList.currHeroID == 0)
		{
			UIRoleHeadList.currHeroID = Main.actorMgr.GetCurControlActor().GetID();
		}
		ShowBagItemList(false);
		ShowShopBuyItem(false);
		modelInfo.ShowModelToUI(UIRoleHeadList.currHeroID);
	}

	public void Close()
	{
		UIRoleHeadList.chooseRoleIndex = 0;
		UIRoleHeadList.currHeroID = 0;
		modelInfo.ClearModel();
		gameObject.SetActive(false);
	}

	// 买卖之后: the bag, the money and the stock's price colours follow the new money
	public void FlushBagList(bool isIntoPage)
	{
		ShowBagItemList(isIntoPage);
		ShowShopBuyItem(true);
	}

	private void ShowShopBuyItem(bool isIntoPage)
	{
		shopDatas = Main.shopMgr.GetShopItemList(nShopNpcID);
		if (shopDatas.Count > 0)
		{
			buyItemList.Display(shopDatas, currUI, isIntoPage);
		}
		else
		{
			buyItemList.ClearItemData(0);
		}
	}

	private void ShowBagItemList(bool isIntoPage)
	{
		bagDatas.Clear();
		foreach (KeyValuePair<int, Item> kvp in Main.itemMgr.GetAllItems())
		{
			// Prize items are not sold
			if (kvp.Value.eType == ItemType.RealItem)
			{
				continue;
			}
			bagDatas.Add(kvp.Value);
		}
		bagItemList.Display(bagDatas, currUI, isIntoPage);
		moneyUI.SetCurrGlod(Main.itemMgr.GetMoney());
	}
}
