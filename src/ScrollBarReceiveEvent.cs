/*
 * Swaps the scroll bar handle between its pressed and normal sprites as press and drag events
 * reach the bar background or the handle; Start finds the handle's UIImageButton, and without it
 * every event is ignored.
 */
using UnityEngine;

// 滚动条事件接收: the bar's handle (HuaKuai) shows its pressed sprite while the bar is pressed or dragged
public class ScrollBarReceiveEvent : MonoBehaviour
{
	private UIImageButton handleBtn;

	void Start()
	{
		CustomScrollBar bar = GetComponent<CustomScrollBar>();
		if (bar != null && bar.foreground != null)
		{
			handleBtn = bar.foreground.GetComponent<UIImageButton>();
		}
	}

	public void OnPressBarBG(GameObject go, bool isPressed)
	{
		SetHandleSprite(isPressed);
	}

	public void OnDragBarBG(GameObject go, Vector2 delta)
	{
		// A drag never restores the normal sprite; only a press event with false does.
		SetHandleSprite(true);
	}

	public void OnPressBarHK(GameObject go, bool isPressed)
	{
		SetHandleSprite(isPressed);
	}

	public void OnDragBarHK(GameObject go, Vector2 delta)
	{
		SetHandleSprite(true);
	}

	private void SetHandleSprite(bool isPressed)
	{
		if (handleBtn == null || handleBtn.target == null)
		{
			return;
		}
		handleBtn.target.spriteName = isPressed ? handleBtn.pressedSprite : handleBtn.normalSprite;
	}
}
