// Stand-in for the NGUI toolkit's UIWidget: base of the widgets, holds colour, depth and pivot.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { Top = 1, Left = 3, Center = 4, Right = 5 }

	public Color color = Color.white;
	public int depth;
	public Pivot pivot = Pivot.Center;
	Transform mTrans;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	// Size in the widget's own space (the transform's scale gives the pixels).
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	// Corners in the widget's local space, placed around the pivot.
	internal void GetLocalRect(out Vector2 min, out Vector2 max)
	{
		int p = (int)pivot;
		float x = (p % 3 == 0) ? 0f : (p % 3 == 1) ? -0.5f : -1f;
		float y = (p / 3 == 0) ? -1f : (p / 3 == 1) ? -0.5f : 0f;
		Vector2 s = relativeSize;
		min = new Vector2(x * s.x, y * s.y);
		max = new Vector2((x + 1f) * s.x, (y + 1f) * s.y);
	}

	public virtual void MakePixelPerfect()
	{
		Vector3 pos = cachedTransform.localPosition;
		cachedTransform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
	}
}
