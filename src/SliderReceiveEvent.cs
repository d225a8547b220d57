/*
 * Snaps a UISlider to evenly spaced stops, one per child of HuaZhiBtnGrid, and tells
 * SystemSetPanel when the stop index changes.
 */
using UnityEngine;

//画质滑块 (on "Slider"): a slider that stops at the HuaZhiButton positions and tells the settings window the position
public class SliderReceiveEvent : MonoBehaviour
{
	public int currPosition;
	private UISlider slider;
	private int pointCount;

	void Awake()
	{
		slider = GetComponentInChildren<UISlider>();
		slider.onValueChange += OnSliderChange;
		foreach (Transform tr in transform.parent.GetComponentsInChildren<Transform>(true))
		{
			if (tr.name == "HuaZhiBtnGrid")
			{
				pointCount = tr.childCount;
			}
		}
	}

	//把滑块放到第 position 个位置
	public void SetScrollValuePoint(int position)
	{
		currPosition = Mathf.Clamp(position, 0, Mathf.Max(pointCount - 1, 0));
		slider.sliderValue = pointCount > 1 ? currPosition / (float)(pointCount - 1) : 0f;
	}

	//拖动后停在最近的位置
	private void OnSliderChange(float val)
	{
		// Rounds to the nearest stop: with 4 stops, 0.4 gives 0.4*3+0.5=1.7, so stop 1 at value
		// 1/3.
		int position = pointCount > 1 ? Mathf.FloorToInt(val * (pointCount - 1) + 0.5f) : 0;
		float snapped = pointCount > 1 ? position / (float)(pointCount - 1) : 0f;
		// An off-stop value is only moved onto its stop; currPosition and the panel change only
		// when the value received is exactly a stop.
		if (snapped != val)
		{
			slider.sliderValue = snapped;
			return;
		}
		if (position != currPosition)
		{
			currPosition = position;
			GameObject.Find("SystemSetPanel").SendMessage("SliderSetCurrHuaZhiPos", SendMessageOptions.DontRequireReceiver);
		}
	}
}
