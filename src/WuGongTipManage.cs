using UnityEngine;

/// <summary>
/// Tooltip of a move (bar slot or martial-arts list), shared through a static reference; placed
/// beside the mouse like the other tips.
/// </summary>
public class WuGongTipManage : MonoBehaviour
{
	static WuGongTipManage tipObj;
	static Vector2 tooltipWH;
	private UILabel skillNameLa;
	private UILabel skillMsgLa;

	void Awake()
	{
		tipObj = this;
		UIFont hei = (UIFont)Resources.Load("SimFont/HeiTi", typeof(UIFont));
		skillNameLa = transform.Find("SkillNameLabel").GetComponent<UILabel>();
		skillMsgLa = transform.Find("SkillMessageLabel").GetComponent<UILabel>();
		skillNameLa.text = string.Empty;
		skillMsgLa.text = string.Empty;
		skillNameLa.font = hei;
		skillMsgLa.font = hei;
		Transform bg = transform.Find("BGSprite");
		tooltipWH = new Vector2(bg.localScale.x, bg.localScale.y);
		gameObject.SetActive(false);
	}

	public static void OnHoverShowTip(bool state, GameUIItemDate data)
	{
		if (state && data != null)
		{
			if (tipObj.gameObject.activeSelf) return;
			// 15 right of the cursor, kept inside the right and bottom edges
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
			tipObj.AddDateToTipUI(data);
		}
		else
		{
			tipObj.gameObject.SetActive(false);
		}
	}

	// Name, then kind, cooldown, MP, range and inner-power kind of an active move, then its text.
	private void AddDateToTipUI(GameUIItemDate data)
	{
		skillNameLa.text = data.itemName;
		string str = Localization.Localize("WuGongTipManage-" + data.skillType.ToString()) + "\n";
		if (data.skillType == SkillType.Initiative)
		{
			str += Localization.Localize("WuGongTipManage-CDTime") + data.tipCDTime + "S\n";
			str += Localization.Localize("WuGongTipManage-LossMP") + data.lossMP + "\n";
			str += Localization.Localize("WuGongTipManage-Distance") + data.attMaxDistance + "\n";
		}
		if (data.ngType != NeiGongType.None)
		{
			str += Localization.Localize("NeiGongTipManage-ngAttribute") + Localization.Localize("NeiGongTipManage-" + data.ngType.ToString()) + "\n";
		}
		skillMsgLa.text = str + data.itemMsg;
		gameObject.SetActive(true);
	}
}
