// Stand-in for the NGUI toolkit's UIScrollBar: holds the scroll value in 0..1; a change calls onChange.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public delegate void OnScrollBarChange(UIScrollBar sb);

	public OnScrollBarChange onChange;
	float mScroll;

	public float scrollValue
	{
		get { return mScroll; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mScroll) return;
			mScroll = v;
			if (onChange != null) onChange(this);
		}
	}
}
