using UnityEngine;

//钓鱼界面: a click casts the line; when a fish bites the float sinks and a click in time pulls it in;
//too early or too late and it gets away. The close button leaves fishing.
public class DiaoYuUIControl : MonoBehaviour
{
	public float minBiteTime = 2f;
	public float maxBiteTime = 5f;
	//咬钩后可以拉竿的时间
	public float pullTime = 1.5f;
	//0 等待抛竿 1 等待咬钩 2 咬钩
	int step = 0;
	float fNextTime;
	UILabel stateLabel;
	GameObject floatObj;

	public void InitAwake()
	{
		stateLabel = transform.parent.FindChild("StateLabel").GetComponent<UILabel>();
		floatObj = transform.parent.FindChild("FuPiao").gameObject;
		UIEventListener.Get(transform.parent.FindChild("CloseButton").gameObject).onClick = OnCloseClick;
		ResetFish();
	}

	void OnEnable()
	{
		if (stateLabel != null)
		{
			ResetFish();
		}
	}

	void ResetFish()
	{
		step = 0;
		floatObj.SetActive(false);
		stateLabel.text = Localization.Localize("DiaoYuUIControl-Cast");
	}

	void OnClick()
	{
		if (step == 0)
		{
			step = 1;
			fNextTime = Time.time + Random.Range(minBiteTime, maxBiteTime);
			floatObj.SetActive(true);
			stateLabel.text = Localization.Localize("DiaoYuUIControl-Wait");
		}
		else if (step == 1)
		{
			Escape();
		}
		else
		{
			int itemId = Main.fishMgr.CatchFish();
			ResetFish();
			if (itemId == 0)
			{
				FightUIInterface.ShowPromptText(Localization.Localize("DiaoYuUIControl-Escape"), (int)ColorStyle.Red);
				return;
			}
			ItemInfo info = Main.dataMgr.itemData.GetItemInfo(itemId);
			FightUIInterface.ShowPromptText(Localization.Localize("DiaoYuUIControl-Catch") + GameData.GetItemName(info.szName));
		}
	}

	void Escape()
	{
		ResetFish();
		FightUIInterface.ShowPromptText(Localization.Localize("DiaoYuUIControl-Escape"), (int)ColorStyle.Red);
	}

	void Update()
	{
		if (step == 1 && Time.time >= fNextTime)
		{
			step = 2;
			fNextTime = Time.time + pullTime;
			stateLabel.text = Localization.Localize("DiaoYuUIControl-Bite");
		}
		else if (step == 2 && Time.time >= fNextTime)
		{
			Escape();
		}
	}

	void OnCloseClick(GameObject go)
	{
		ResetFish();
		FightUIInterface.SetDiaoYuWndVisible(false);
	}
}
