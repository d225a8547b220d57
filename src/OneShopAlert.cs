/*
 * Init runs lazily from every public entry and binds the child widgets and handlers.
 * SetCurrentData fills the icon and name and picks the net-shop or normal gold display.
 * SetDefaultOnePos, SetMaxValue or InitAlertUI then set the start quantity. Every later change
 * goes through SetNumber, which clamps the quantity, writes the static itemNumber, moves the
 * slider and reprices.
 */
using UnityEngine;

/// <summary>
/// 商店购买/出售数量框 ("ShopBuyAlert" / "ShopSellAlert"): picks a quantity in 1..max with the
/// slider or the add/cut buttons and shows the total price. Children: "ItemIconUI/ItemSprite",
/// "ItemNameLabel", "NumLabel", "NumSlider", "AddButton", "CutButton", "GlodContainer",
/// "BuyButton", "CloseBtn".
/// </summary>
public class OneShopAlert : MonoBehaviour
{
	//当前选择的数量 (read by ShopAlertManage on confirm)
	public static int itemNumber = 1;

	private UISprite iconSp;
	private UILabel nameLa;
	private UILabel numLa;
	private UISlider numSlider;
	private UIShowGameGlod glodUI;
	/// <summary>
	/// Guards Init so the handlers are added once; a second add would run each click twice.
	/// </summary>
	private bool isInit = false;
	/// <summary>
	/// Set while SetNumber moves the slider, so OnSliderChange does not call SetNumber back.
	/// </summary>
	private bool isSetSlider = false;

	private int maxNum = 1;
	private int onePrice;
	private bool isNetShop;

	private void Init()
	{
		if (isInit)
		{
			return;
		}
		isInit = true;
		iconSp = transform.Find("ItemIconUI/ItemSprite").GetComponent<UISprite>();
		nameLa = transform.Find("ItemNameLabel").GetComponent<UILabel>();
		numLa = transform.Find("NumLabel").GetComponent<UILabel>();
		numSlider = transform.Find("NumSlider").GetComponent<UISlider>();
		numSlider.onValueChange += OnSliderChange;
		glodUI = transform.Find("GlodContainer").GetComponent<UIShowGameGlod>();
		UIEventListener.Get(transform.Find("AddButton").gameObject).onClick += OnClickAdd;
		UIEventListener.Get(transform.Find("CutButton").gameObject).onClick += OnClickCut;
		UIEventListener.Get(transform.Find("BuyButton").gameObject).onClick += OnClickSure;
		UIEventListener.Get(transform.Find("CloseBtn").gameObject).onClick += OnClickClose;
	}

	public void SetCurrentData(string iconName, int mostValue, int price, string itemName, bool isNetShops)
	{
		Init();
		iconSp.spriteName = iconName;
		iconSp.MakePixelPerfect();
		nameLa.text = GameData.GetItemName(itemName);
		maxNum = mostValue;
		onePrice = price;
		isNetShop = isNetShops;
		if (isNetShop)
		{
			glodUI.InitNetShopUI();
		}
		else
		{
			glodUI.InitShopUI();
		}
	}

	// 购买: starts at one
	public void SetDefaultOnePos(int mostValue, int price)
	{
		Init();
		maxNum = mostValue;
		onePrice = price;
		SetNumber(1);
	}

	// 出售: starts at all that is held
	public void SetMaxValue(int mostValue, int price)
	{
		Init();
		maxNum = mostValue;
		onePrice = price;
		SetNumber(mostValue);
	}

	public void InitAlertUI()
	{
		Init();
		SetNumber(1);
	}

	private void SetNumber(int num)
	{
		// Example: with max 5, a request of 7 gives 5; a max below 1 still allows 1.
		itemNumber = Mathf.Clamp(num, 1, Mathf.Max(1, maxNum));
		numLa.text = itemNumber.ToString();

		isSetSlider = true;
		// Maps 1..max onto 0..1: with max 5, quantity 3 gives 0.5; a single item shows the slider
		// full.
		numSlider.sliderValue = maxNum > 1 ? (float)(itemNumber - 1) / (maxNum - 1) : 1f;
		isSetSlider = false;

		// Red marks a total above what the player holds, only when buying
		bool isBuy = gameObject.name == "ShopBuyAlert";
		if (isNetShop)
		{
			// The total is the unit price times the quantity, e.g. 3 at 20 is 60.
			glodUI.SetNetShopGlod(itemNumber * onePrice, isBuy);
		}
		else
		{
			glodUI.SetShopGlod(itemNumber * onePrice, isBuy);
		}
	}

	private void OnSliderChange(float value)
	{
		if (isSetSlider)
		{
			return;
		}
		// Inverse of the slider mapping: value 0.5 with max 5 rounds to 1+2=3.
		SetNumber(1 + Mathf.RoundToInt(value * (maxNum - 1)));
	}

	private void OnClickAdd(GameObject go)
	{
		SetNumber(itemNumber + 1);
	}

	private void OnClickCut(GameObject go)
	{
		SetNumber(itemNumber - 1);
	}

	private void OnClickSure(GameObject go)
	{
		// The object's name tells buy from sell, both here and in SetNumber.
		if (gameObject.name == "ShopBuyAlert")
		{
			ShopAlertManage.myShopAlert.SureBuyAlert();
		}
		else
		{
			ShopAlertManage.myShopAlert.SureSellAlert();
		}
	}

	private void OnClickClose(GameObject go)
	{
		if (gameObject.name == "ShopBuyAlert")
		{
			ShopAlertManage.myShopAlert.ExitBuyAlert();
		}
		else
		{
			ShopAlertManage.myShopAlert.ExitSellAlert();
		}
	}
}
