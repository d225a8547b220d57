// Stand-in for the NGUI toolkit's UICamera: the event state the host sets (touch, hit, hovered and selected object).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always }

	public class MouseOrTouch
	{
		public Vector2 totalDelta;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static Camera currentCamera;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static int currentTouchID = -1;
	public static RaycastHit lastHit;
	public static Vector2 lastTouchPosition;
	public static GameObject hoveredObject;
	static GameObject mSel;

	// Changing it sends OnSelect(false) to the old object and OnSelect(true) to the new one.
	public static GameObject selectedObject
	{
		get { return mSel; }
		set
		{
			if (mSel == value) return;
			GameObject old = mSel;
			mSel = value;
			if (old != null) old.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			if (mSel != null) mSel.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}
}
