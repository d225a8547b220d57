/*
 * Shows a hover tooltip for a neigong entry. Awake stores the single instance, loads the HeiTi
 * font into its three labels, and records the background's scale as the tooltip size.
 * OnHoverShowTip then either places the tooltip near the mouse and fills it through
 * AddDateToTipUI, or hides it. Every call first destroys the effect object spawned for the
 * previous tip, and a delayed DelaySetLayer moves the new effect onto the tooltip's layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class NeiGongTipManage : MonoBehaviour 
{
    //挂在显示内功Tip界面上
	private UILabel attributeLa,neiGongNameLa,neiGongTypeLa;
	private static NeiGongTipManage tipObj;
	private static Vector2 tooltipWH;
	private Transform mParent;
	private GameObject ngObj = null;
    private static Dictionary<string , int> adb = null;
	void Awake()
	{
		tipObj = this;
		UIFont dicFont = (UIFont)Resources.Load("SimFont/HeiTi",typeof(UIFont));
		attributeLa = transform.FindChild("HurtAttributeLabel").GetComponent<UILabel>();
		neiGongTypeLa = transform.FindChild("NeiGongTypeLabel").GetComponent<UILabel>();
		neiGongNameLa = transform.FindChild("NeiGongNameUI").GetComponent<UILabel>();
		
		attributeLa.font = dicFont;
		neiGongTypeLa.font = dicFont;
		neiGongNameLa.font = dicFont;
			
		attributeLa.text = string.Empty;
		neiGongTypeLa.text = string.Empty;
		neiGongNameLa.text = string.Empty;

        mParent = transform.FindChild("ItemUI");
        Transform bg = transform.FindChild("BGSprite");

        // The background's local scale, not a measured size, serves as the tooltip's width and
        // height in the placement math.
        tooltipWH = new Vector2(bg.localScale.x, bg.localScale.y);
		gameObject.SetActive(false);
 
	}

    public static void OnHoverShowTip(bool state, UINeiGongMessage ngMsg = null)
	{
		if(tipObj.ngObj != null)
        {
			Destroy(tipObj.ngObj);
		}
        if (state)
        {
            // A tip that is already showing is left where it is.
            if (tipObj.gameObject.activeSelf)
            {
                return;
            }

            // Coordinates are shifted so the screen centre is the origin, with the tip 15 units
            // right of the cursor. For a 1280x720 screen, a 300x200 tip and the mouse at (1200,
            // 100): cx is 575, which overflows the right edge, so cx becomes 640 - 300 = 340. The
            // mouse is less than 200 from the bottom, so cy becomes 200 - 360 = -160. The tip's
            // centre lands at (490, -260), and its right and bottom edges touch the screen edges.
            float cx = Input.mousePosition.x - Screen.width / 2 + 15;
            float cy = Input.mousePosition.y - Screen.height / 2;
            if (cx + tooltipWH.x > Screen.width / 2)
            {
                cx = Screen.width / 2 - tooltipWH.x;
            }
            if (Input.mousePosition.y - tooltipWH.y < 0)
            {
                cy = tooltipWH.y - Screen.height / 2;
            }
            tipObj.transform.localPosition = new Vector3(cx + tooltipWH.x / 2, cy - tooltipWH.y / 2, -1);
            tipObj.AddDateToTipUI(ngMsg);
        }
        else
        {
            tipObj.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Runs 0.2 s after AddDateToTipUI spawns the effect, and sets every transform under the
    /// effect, the root included, to the tooltip's layer.
    /// </summary>
    private void DelaySetLayer()
    { 
		CancelInvoke("DelaySetLayer");
        if (ngObj != null)
        {
			Transform[] tools = ngObj.GetComponentsInChildren<Transform>();
			for(int i=0; i<tools.Length; i++)
				tools[i].gameObject.layer = gameObject.layer;
		}
	}

    private void AddDateToTipUI(UINeiGongMessage ngMsg)
    {
		if(ngMsg == null)
        {
			return ;
		}
		
		neiGongNameLa.text = ngMsg.neigongName;
		
		ngObj = FightUIInterface.ShowNeiGongEffect(mParent, ngMsg.neigongID, 0.15f);

		// Cancelling first keeps only one DelaySetLayer pending when tips change quickly.
		CancelInvoke("DelaySetLayer");
		Invoke("DelaySetLayer", 0.2f);
		
        // Text before the last $ becomes separate lines, with every $ turned into a newline. Text
        // after the last $ is appended after a blank line inside the [ff9900] colour tag. For
        // example, "A$B$C" gives "A\nB", a blank line, then C in that colour. A single Replace
        // already removes every $, so the loop runs once.
        if (!string.IsNullOrEmpty(ngMsg.neigongTips) && ngMsg.neigongTips.IndexOf("$") != -1)
        {
            string tempStr1 = ngMsg.neigongTips.Substring(0, ngMsg.neigongTips.LastIndexOf("$"));
            string tempStr2 = ngMsg.neigongTips.Substring(ngMsg.neigongTips.LastIndexOf("$") + 1, ngMsg.neigongTips.Length - (ngMsg.neigongTips.LastIndexOf("$") + 1));
            while (tempStr1.IndexOf("$")!=-1)
            {
                tempStr1 = tempStr1.Replace("$", "\n");
            }
            attributeLa.text = tempStr1 + "\n\n[ff9900]" + tempStr2 + "[-]";
        }
        else {
            attributeLa.text = ngMsg.neigongTips;
        }
		// A type outside these four leaves the type label holding the previous tip's text.
		switch(ngMsg.neigongType.ToString())
		{
			case "YinXing":
                neiGongTypeLa.text = Localization.Localize("NeiGongTipManage-ngAttribute") + "[00ffff]" + Localization.Localize("NeiGongTipManage-YinXing") + "[-]";
				break;
			case "YangXing":
                neiGongTypeLa.text = Localization.Localize("NeiGongTipManage-ngAttribute") + "[00ffff]" + Localization.Localize("NeiGongTipManage-YangXing") + "[-]";
				break;
			case "DuXing":
                neiGongTypeLa.text = Localization.Localize("NeiGongTipManage-ngAttribute") + "[00ffff]" + Localization.Localize("NeiGongTipManage-DuXing") + "[-]";
				break;
			case "HunYuan":
                neiGongTypeLa.text = Localization.Localize("NeiGongTipManage-ngAttribute") + "[00ffff]" + Localization.Localize("NeiGongTipManage-HunYuan") + "[-]";
				break;
		}
		
		gameObject.SetActive(true);
	}
}
