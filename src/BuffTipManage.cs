/*
 * Shows a single buff tooltip near the mouse. Awake stores the instance statically, sets fonts,
 * records the background size and hides the panel. OnHoverShowTip then positions, fills and shows
 * the panel, or hides it. Awake must have run before the first hover.
 */
using UnityEngine;

public class BuffTipManage : MonoBehaviour
{
    static BuffTipManage tipObj;
    static Vector2 tooltipWH;
    private UILabel buffNameLa;
    private UILabel buffMsgLa;

    public BuffTipManage() { }

    void Awake()
    {
        tipObj = this;
        UIFont hei = (UIFont)Resources.Load("SimFont/HeiTi", typeof(UIFont));
        buffNameLa = transform.Find("BuffNameLabel").GetComponent<UILabel>();
        buffNameLa.transform.localPosition = new Vector3(-90, 67, -15);
        buffMsgLa = transform.Find("BuffMessageLabel").GetComponent<UILabel>();
        buffNameLa.text = string.Empty;
        buffMsgLa.text = string.Empty;
        buffNameLa.font = hei;
        buffMsgLa.font = hei;

        Transform bg = transform.Find("BGSprite");
        tooltipWH = new Vector2(bg.localScale.x, bg.localScale.y);
        gameObject.SetActive(false);
    }

    public static void OnHoverShowTip(bool state, UIBuffData buffdata = null)
    {
        if (state)
        {
            // While the tip is already visible it is neither moved nor refilled.
            if (tipObj.gameObject.activeSelf) return;
            // Mouse coordinates are shifted to a screen-centred origin, and (x, y) is the tip's
            // top-left corner, 15 units right of the cursor. Example on a 1280x720 screen with a
            // 200x150 tip and the mouse at (1200,100): x=575 overflows and becomes 440, y=-260
            // overflows the bottom and becomes -210, and the centre lands at (540,-285).
            float x = Input.mousePosition.x - Screen.width / 2 + 15;
            float y = Input.mousePosition.y - Screen.height / 2;

            if (x + tooltipWH.x > Screen.width / 2)
            {
                x = Screen.width / 2 - tooltipWH.x;
            }

            if (Input.mousePosition.y - tooltipWH.y < 0)
            {
                y = tooltipWH.y - Screen.height / 2;
            }
            tipObj.transform.localPosition = new Vector3(x + tooltipWH.x / 2f, y - tooltipWH.y / 2f, -1);

            // Showing the tip requires a non-null buffdata.
            tipObj.AddDateToTipUI(buffdata);
        }
        else
        {
            tipObj.gameObject.SetActive(false);
        }
    }

    private void AddDateToTipUI(UIBuffData buffdata)
    {
        buffNameLa.text = buffdata.buffName;
        buffMsgLa.text = buffdata.buffMsg;
        gameObject.SetActive(true);
    }
}
