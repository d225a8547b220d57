using UnityEngine;

//界面音效: plays a sound of the global sound bundles when its trigger event reaches the object
public class GameUISoundManage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
	}

	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f;
	public string soundName = string.Empty;

	void OnHover(bool isOver)
	{
		if (isOver && trigger == Trigger.OnMouseOver)
		{
			Play();
		}
	}

	void OnClick()
	{
		if (trigger == Trigger.OnClick)
		{
			Play();
		}
	}

	private void Play()
	{
		if (enabled)
		{
			NGUITools.PlaySound(Main.assetMgr.queryConstAsset(soundName, ABdataType.Sound) as AudioClip, volume);
		}
	}
}
