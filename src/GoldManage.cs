/*
 * Displays an integer amount with two label-and-icon pairs. The digits before the last three go to
 * the left pair and the last three go to the right pair; each icon sits after its label, and the
 * right pair follows the left one. SetCurrGlodValue shows or hides the pairs to match. For shop
 * prices it also shifts the whole group and colours the text red or white, depending on whether
 * Main.itemMgr.GetMoney() is below the amount.
 */
using UnityEngine;

public class GoldManage : MonoBehaviour
{
    private UILabel yanbaoLa;
    private UILabel tongbiLa;
    private UISprite yanbaoSp;
    private UISprite tongbiSp;

    void Awake()
    {
        // SetCurrGlodValue may call Awake before Unity does, and this check keeps the later call
        // from repeating the setup.
        if (yanbaoLa != null) return;
        yanbaoLa = transform.Find("LeftLabel").GetComponent<UILabel>();
        tongbiLa = transform.Find("RightLabel").GetComponent<UILabel>();
        yanbaoSp = transform.Find("LeftSprite").GetComponent<UISprite>();
        tongbiSp = transform.Find("RightSprite").GetComponent<UISprite>();
        yanbaoSp.gameObject.SetActive(false);
        yanbaoLa.gameObject.SetActive(false);
        tongbiLa.gameObject.SetActive(false);
        tongbiSp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Examples: 250 shows only "250" on the right. 12045 shows "12" and "45", because int.Parse
    /// drops the leading zero. Exactly 1000 shows "1" on the left with the right pair hidden, while
    /// 2000 shows "2" and "0".
    /// </summary>
    public void SetCurrGlodValue(int value, bool isShopBuy = false)
    {
        string valueStr = value.ToString();
        if (tongbiLa == null)
        {
            Awake();
        }

        // The length counts a minus sign, so -5 also takes this branch.
        if (valueStr.Length >= 1 && valueStr.Length <= 3)
        {
            tongbiLa.text = valueStr;
            tongbiLa.transform.localPosition = new Vector3(0, 0, -10);
            // The icon's x is half the text length times the label's x scale; with "250" and a
            // scale of 20 it sits at 30.
            tongbiSp.transform.localPosition = new Vector3(
                valueStr.Length * tongbiLa.transform.localScale.x / 2, 
                tongbiSp.transform.localPosition.y,
                tongbiSp.transform.localPosition.z);
            yanbaoSp.gameObject.SetActive(false);
            yanbaoLa.gameObject.SetActive(false);
            tongbiLa.gameObject.SetActive(true);
            tongbiSp.gameObject.SetActive(true);

            if (isShopBuy)
            {
                // Moves the group so the right edge of the last icon (its x plus its width) lands
                // at 63.
                transform.localPosition = new Vector3
                {
                    x = 63 - (tongbiSp.transform.localPosition.x + tongbiSp.transform.localScale.x),
                    y = transform.localPosition.y,
                    z = transform.localPosition.z
                };
                // NGUI colour tags wrap the text, and [-] ends the colour. Both labels are
                // wrapped, including a hidden one.
                yanbaoLa.text = Main.itemMgr.GetMoney() < value ? "[ff0000]" + yanbaoLa.text + "[-]" : "[ffffff]" + yanbaoLa.text + "[-]";
                tongbiLa.text = Main.itemMgr.GetMoney() < value ? "[ff0000]" + tongbiLa.text + "[-]" : "[ffffff]" + tongbiLa.text + "[-]";
            }
        }
        else if (valueStr.Length > 3 && value != 1000)
        {
            yanbaoLa.transform.localPosition = new Vector3(0, 0, -10);
            yanbaoLa.text = valueStr.Substring(0, valueStr.Length - 3);
            yanbaoSp.transform.localPosition = new Vector3(yanbaoLa.text.Length * yanbaoLa.transform.localScale.x / 2,
                yanbaoSp.transform.localPosition.y,
                yanbaoSp.transform.localPosition.z);
            int tongbiValue = int.Parse(valueStr.Substring(valueStr.Length - 3, 3));
            tongbiLa.text = tongbiValue.ToString();
            // The right label starts at the left icon's right edge, its x plus its width.
            tongbiLa.transform.localPosition = new Vector3
            {
                x = yanbaoSp.transform.localPosition.x + yanbaoSp.transform.localScale.x,
                y = tongbiLa.transform.localPosition.y,
                z = tongbiLa.transform.localPosition.z
            };
            tongbiSp.transform.localPosition = new Vector3(
                tongbiLa.text.Length * tongbiLa.transform.localScale.x / 2 + tongbiLa.transform.localPosition.x,
                tongbiSp.transform.localPosition.y,
                tongbiSp.transform.localPosition.z);
            yanbaoSp.gameObject.SetActive(true);
            yanbaoLa.gameObject.SetActive(true);
            tongbiLa.gameObject.SetActive(true);
            tongbiSp.gameObject.SetActive(true);
            if (isShopBuy)
            {
                transform.localPosition = new Vector3
                {
                    x = 63 - (tongbiSp.transform.localPosition.x + tongbiSp.transform.localScale.x),
                    y = transform.localPosition.y,
                    z = transform.localPosition.z
                };
                yanbaoLa.text = Main.itemMgr.GetMoney() < value ? "[ff0000]" + yanbaoLa.text + "[-]" : "[ffffff]" + yanbaoLa.text + "[-]";
                tongbiLa.text = Main.itemMgr.GetMoney() < value ? "[ff0000]" + tongbiLa.text + "[-]" : "[ffffff]" + tongbiLa.text + "[-]";
            }
        }
        else if (value == 1000)
        {
            yanbaoLa.text = "1";
            yanbaoLa.transform.localPosition = new Vector3(0, 0, -10);
            yanbaoSp.transform.localPosition = new Vector3(yanbaoLa.transform.localScale.x / 2,
                yanbaoSp.transform.localPosition.y,
                yanbaoSp.transform.localPosition.z);
            yanbaoSp.gameObject.SetActive(true);
            yanbaoLa.gameObject.SetActive(true);
            tongbiLa.gameObject.SetActive(false);
            tongbiSp.gameObject.SetActive(false);
            if (isShopBuy)
            {
                // In this branch the right edge is taken from the left label's position and scale.
                transform.localPosition = new Vector3
                {
                    x = 63 - (yanbaoLa.transform.localPosition.x + yanbaoLa.transform.localScale.x),
                    y = transform.localPosition.y,
                    z = transform.localPosition.z
                };
                yanbaoLa.text = Main.itemMgr.GetMoney() < value ? "[ff0000]" + yanbaoLa.text + "[-]" : "[ffffff]" + yanbaoLa.text + "[-]";
                tongbiLa.text = Main.itemMgr.GetMoney() < value ? "[ff0000]" + tongbiLa.text + "[-]" : "[ffffff]" + tongbiLa.text + "[-]";
            }
        }
    }
}
