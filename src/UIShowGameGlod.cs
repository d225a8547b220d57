/*
 * Shows a price in a shop slot, either as two labels with their icons or, for the net shop, as one
 * number. Values are split by decimal digits: the last three digits go to tongLa and the rest to
 * yinyuanLa. SetShopGlod and SetNetShopGlod color the text red when the price exceeds the player's
 * funds. InitShopUI and InitNetShopUI switch the icons between the two layouts.
 */
using UnityEngine;

public class UIShowGameGlod : MonoBehaviour
{

    string yuanBaoIconName = "l_jyb";
    string yinyuanIconName = "l_yb";
    public UILabel yinyuanLa;
    public UILabel tongLa;

    public UISprite yinyuanSp;
    public UISprite tongSp;

    void Awake()
    {
        if (yinyuanLa != null)
        {
            yinyuanLa.text = string.Empty;
        }
        if (tongLa != null)
        {
            tongLa.text = string.Empty;
        }
    }

    public void SetCurrGlod(int mValue)
    {
        if (yinyuanLa != null && tongLa != null)
        {
            // 12345 shows "12" and "345". 12005 shows "12" and "5", since int.Parse drops the
            // leading zeros. A value of 999 or less leaves the first label empty.
            string tempValue = mValue.ToString();
            if (tempValue.Length > 3)
            {
                yinyuanLa.text = tempValue.Substring(0, tempValue.Length - 3);
                tongLa.text = int.Parse(tempValue.Substring(tempValue.Length - 3, 3)).ToString();
            }
            else
            {
                yinyuanLa.text = string.Empty;
                tongLa.text = int.Parse(tempValue).ToString();
            }
        }
    }

    public void SetNetShopGlod(int mValue,bool isIntoColor=false)
    {
        string color = "[ffffff]";
        // Compared against GetGold, while SetShopGlod compares against GetMoney.
        if (isIntoColor && mValue > Main.itemMgr.GetGold())
        {
            color = "[ff0000]";
        }
        if (yinyuanLa != null)
        {
            yinyuanLa.text = color + mValue.ToString() +"[-]";
        }
    }
    /// <summary>
    /// Unlike SetCurrGlod, it has no null checks, so all four label and sprite references need to
    /// be assigned.
    /// </summary>
    public void SetShopGlod(int mValue, bool isIntoColor = false)
    {
        string tempValue = mValue.ToString();
        string color = "[ffffff]";
        if (isIntoColor && mValue > Main.itemMgr.GetMoney())
        {
            color = "[ff0000]";
        }
        if (tempValue.Length > 3)
        {
            yinyuanLa.text = color + tempValue.Substring(0, tempValue.Length - 3) + "[-]";

            tongLa.text = color + int.Parse(tempValue.Substring(tempValue.Length - 3, 3)) + "[-]";
            // Places the second icon after the first label. Its x is the label's x, plus the
            // label's text length (color tag included) times half the label's x-scale, plus half
            // the icon's width, minus 96. The second label is then placed after that icon.
            tongSp.transform.localPosition = new Vector3(yinyuanLa.transform.localPosition.x + yinyuanLa.text.Length * (yinyuanLa.transform.localScale.x / 2) + tongSp.transform.localScale.x / 2 - 96,
                tongSp.transform.localPosition.y, tongSp.transform.localPosition.z);

            tongLa.transform.localPosition = new Vector3(tongSp.transform.localPosition.x + tongSp.transform.localScale.x - 8.5f,
                tongLa.transform.localPosition.y, tongLa.transform.localPosition.z);
            yinyuanSp.gameObject.SetActive(true);

        }
        else
        {
            // A value of three digits or fewer moves the second label and icon into the first
            // pair's place and hides the first icon.
            yinyuanLa.text = string.Empty;
            tongLa.text = color + int.Parse(tempValue).ToString() + "[-]";
            tongLa.transform.localPosition = yinyuanLa.transform.localPosition;
            tongSp.transform.localPosition = yinyuanSp.transform.localPosition;
            yinyuanSp.gameObject.SetActive(false);
        }
    }


    public void InitNetShopUI()
    {
        tongLa.gameObject.SetActive(false);
        tongSp.gameObject.SetActive(false);
        yinyuanSp.spriteName = yuanBaoIconName;

        // Resizes the sprite to the new icon's pixel size before it is positioned.
        yinyuanSp.MakePixelPerfect();


        yinyuanSp.transform.localPosition = new Vector3(-3.9f, 0, -5);
        yinyuanSp.gameObject.SetActive(true);
    }


    public void InitShopUI()
    {
        tongLa.gameObject.SetActive(true);
        tongSp.gameObject.SetActive(true);
        yinyuanSp.spriteName = yinyuanIconName;
        yinyuanSp.MakePixelPerfect();
        yinyuanSp.transform.localPosition = new Vector3(0.5f, 0, -5);
    }

}
