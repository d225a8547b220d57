// Stand-in for the NGUI toolkit's TweenScale: scales the object, mirrors scale.x into MyUISlider/MyUISprite, calls callEnterFrame on EnterFrameReceiver each frame.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public UISlider MyUISlider;
	public UISprite MyUISprite;
	public GameObject EnterFrameReceiver;
	public string callEnterFrame;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Vector3 s = from * (1f - factor) + to * factor;
		transform.localScale = s;
		if (MyUISlider != null) MyUISlider.sliderValue = s.x;
		if (MyUISprite != null) MyUISprite.fillAmount = s.x;
		if (EnterFrameReceiver != null && !string.IsNullOrEmpty(callEnterFrame))
			EnterFrameReceiver.SendMessage(callEnterFrame, this, SendMessageOptions.DontRequireReceiver);
	}
}
