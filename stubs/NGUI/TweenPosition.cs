// Stand-in for the NGUI toolkit's TweenPosition: moves the local position; calls EnterFrameFun on EnterFrameObject each frame.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public GameObject EnterFrameObject;
	public string EnterFrameFun;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
		if (EnterFrameObject != null && !string.IsNullOrEmpty(EnterFrameFun))
			EnterFrameObject.SendMessage(EnterFrameFun, this, SendMessageOptions.DontRequireReceiver);
	}
}
