// Stand-in for the NGUI toolkit's UITweener: base of the tweens, runs from 0 to 1 over duration in game time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor;
	float mDir = 1f;
	bool mStarted;
	float mWait;

	protected void Update()
	{
		// NGUI tweens ignore the time scale by default; this stub always steps by the scaled
		// Time.deltaTime.
		float dt = Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mWait = delay;
		}
		if (mWait > 0f)
		{
			mWait -= dt;
			if (mWait > 0f) return;
			dt = -mWait;
			mWait = 0f;
		}
		mFactor += mDir * (duration > 0f ? dt / duration : 1f);
		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDir = -mDir; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDir = -mDir; }
			mFactor = Mathf.Clamp01(mFactor);
		}
		if (style == Style.Once && (mDir > 0f ? mFactor >= 1f : mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			// Off before the call, so a receiver may play it again.
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		else Sample(mFactor, false);
	}

	void Sample(float factor, bool isFinished)
	{
		float v = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v));
		else if (method == Method.EaseOut) v = Mathf.Sin(0.5f * Mathf.PI * v);
		else if (method == Method.EaseInOut) v -= Mathf.Sin(2f * Mathf.PI * v) / (2f * Mathf.PI);
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(v) : v, isFinished);
	}

	public void Play(bool forward)
	{
		// NGUI's Play also runs one Update at once; here the tween first moves on its next frame.
		mDir = forward ? 1f : -1f;
		enabled = true;
	}

	// Back to the start of the current direction; the delay is waited again.
	public void Reset()
	{
		mStarted = false;
		mFactor = mDir < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
