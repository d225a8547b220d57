using UnityEngine;

//系统窗口左侧按钮 (on "LeftButtonGrid"): shows which tab is chosen; opening the panels is left to the hub
public class SystemButtonStateSet : MonoBehaviour
{
	//选中的按钮显示按下且不可再点, the others normal
	public void OnClickSelectedSystem(GameObject tab)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			UIImageButton btn = child.GetComponent<UIImageButton>();
			if (btn != null)
			{
				SetPressed(btn, child.gameObject == tab);
			}
		}
	}

	public void ClearData()
	{
		OnClickSelectedSystem(null);
	}

	//按钮可否点击
	public void SetBoxEnabled(bool flg, GameObject tab)
	{
		tab.GetComponent<BoxCollider>().enabled = flg;
	}

	private void SetPressed(UIImageButton btn, bool pressed)
	{
		btn.enabled = !pressed;
		btn.target.spriteName = pressed ? btn.pressedSprite : btn.normalSprite;
		btn.target.MakePixelPerfect();
	}
}
