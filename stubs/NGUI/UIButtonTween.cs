// Stand-in for the NGUI toolkit's UIButtonTween: plays the tweens of its target (itself by default) when clicked or asked.
using UnityEngine;

public class UIButtonTween : MonoBehaviour
{
	public GameObject tweenTarget;

	void OnClick() { if (enabled) Play(true); }

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (!go.activeSelf) return;
		foreach (UITweener tw in go.GetComponents<UITweener>()) tw.Play(forward);
	}
}
