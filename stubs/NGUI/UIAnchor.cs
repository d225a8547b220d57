// Stand-in for the NGUI toolkit's UIAnchor: holds the screen side the object is anchored to.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Top, Bottom, Center }

	public Side side = Side.Center;
}
