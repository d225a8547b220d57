// Stand-in for the NGUI toolkit's TweenAlpha: fades the first widget at or under its object; calls EnterFrameFunction on EnterFrameObject each frame.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	public GameObject EnterFrameObject;
	public string EnterFrameFunction;
	UIWidget mWidget;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
		if (mWidget != null) mWidget.alpha = Mathf.Lerp(from, to, factor);
		if (EnterFrameObject != null && !string.IsNullOrEmpty(EnterFrameFunction))
			EnterFrameObject.SendMessage(EnterFrameFunction, this, SendMessageOptions.DontRequireReceiver);
	}
}
