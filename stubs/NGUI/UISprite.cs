// Stand-in for the NGUI toolkit's UISprite: holds the sprite's atlas, name, type and fill.
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Filled }
	public enum FillDirection { Radial360 }

	public UIAtlas atlas;
	public string spriteName;
	public Type type = Type.Simple;
	public FillDirection fillDirection = FillDirection.Radial360;
	float mFill = 1f;

	public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }

	// Padding of a sliced sprite from its atlas entry: left, bottom, right, top.
	public Vector4 border
	{
		get
		{
			UIAtlas.Sprite sp = (type == Type.Sliced && atlas != null) ? atlas.GetSprite(spriteName) : null;
			if (sp == null) return new Vector4(0f, 0f, 0f, 0f);
			Rect o = sp.outer, i = sp.inner;
			return new Vector4(i.x - o.x, (o.y + o.height) - (i.y + i.height), (o.x + o.width) - (i.x + i.width), i.y - o.y);
		}
	}

	// Simple and filled sprites take their atlas size in pixels.
	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite sp = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (sp != null && (type == Type.Simple || type == Type.Filled))
			cachedTransform.localScale = new Vector3(Mathf.Round(sp.outer.width), Mathf.Round(sp.outer.height), cachedTransform.localScale.z);
		base.MakePixelPerfect();
	}
}
