// Stand-in for the NGUI toolkit's NGUIMath: widget bounds from the widgets' transforms and sizes.
using UnityEngine;

public static class NGUIMath
{
	// World bounds of every widget under trans (trans itself included).
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		return WidgetBounds(trans, null, trans.position);
	}

	// Bounds of the sprite in root's space; a sliced sprite's border is left out.
	public static Bounds CalculateRelativeInnerBounds(Transform root, UISprite sprite)
	{
		Vector2 a, b;
		sprite.GetLocalRect(out a, out b);
		Transform t = sprite.cachedTransform;
		if (sprite.type == UISprite.Type.Sliced)
		{
			Vector4 pad = sprite.border;
			Vector3 s = t.localScale;
			if (s.x != 0f) { a.x += pad.x / s.x; b.x -= pad.z / s.x; }
			if (s.y != 0f) { a.y += pad.y / s.y; b.y -= pad.w / s.y; }
		}
		Vector3 min = Vector3.zero, max = Vector3.zero;
		bool any = false;
		Add(t, a, b, root, ref min, ref max, ref any);
		return FromMinMax(min, max);
	}

	// Bounds of every widget under root, in root's space.
	internal static Bounds CalculateRelativeWidgetBounds(Transform root)
	{
		return WidgetBounds(root, root, Vector3.zero);
	}

	// Bounds of the widgets under trans, in world space (space null) or in space's; empty at emptyCenter when there are none.
	static Bounds WidgetBounds(Transform trans, Transform space, Vector3 emptyCenter)
	{
		Vector3 min = Vector3.zero, max = Vector3.zero;
		bool any = false;
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
		{
			Vector2 a, b;
			w.GetLocalRect(out a, out b);
			Add(w.cachedTransform, a, b, space, ref min, ref max, ref any);
		}
		return any ? FromMinMax(min, max) : new Bounds(emptyCenter, Vector3.zero);
	}

	// Adds the rectangle's four corners, in world space or in root's space.
	static void Add(Transform t, Vector2 a, Vector2 b, Transform root, ref Vector3 min, ref Vector3 max, ref bool any)
	{
		for (int i = 0; i < 4; i++)
		{
			Vector3 p = t.TransformPoint(new Vector3((i & 1) == 0 ? a.x : b.x, (i & 2) == 0 ? a.y : b.y, 0f));
			if (root != null) p = root.InverseTransformPoint(p);
			if (!any) { min = p; max = p; any = true; continue; }
			min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
			max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
		}
	}

	static Bounds FromMinMax(Vector3 min, Vector3 max)
	{
		return new Bounds((min + max) * 0.5f, max - min);
	}
}
