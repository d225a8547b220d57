// Stand-in for the NGUI toolkit's UIImageButton: swaps the target sprite on hover and press.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	void Awake()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
	}

	void OnEnable() { Show(UICamera.hoveredObject == gameObject ? hoverSprite : normalSprite); }
	void OnHover(bool isOver) { if (enabled) Show(isOver ? hoverSprite : normalSprite); }
	void OnPress(bool pressed) { if (enabled) Show(pressed ? pressedSprite : UICamera.hoveredObject == gameObject ? hoverSprite : normalSprite); }

	/// <summary>
	/// Only the name changes; NGUI's image button also calls MakePixelPerfect on the target here.
	/// </summary>
	void Show(string sprite)
	{
		if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
	}
}
