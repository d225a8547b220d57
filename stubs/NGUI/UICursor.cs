// Stand-in for the NGUI toolkit's UICursor: the scene's cursor sprite, which Set changes and Clear restores.
using UnityEngine;

/// <summary>
/// Unlike NGUI's UICursor, this stub has no Update, so the sprite never follows the mouse.
/// </summary>
public class UICursor : MonoBehaviour
{
	static UICursor mInst;
	UISprite mSprite;
	UIAtlas mAtlas;
	string mName;

	void Awake() { mInst = this; }

	static UISprite Target()
	{
		if (mInst == null) return null;
		if (mInst.mSprite == null)
		{
			mInst.mSprite = mInst.GetComponentInChildren<UISprite>();
			if (mInst.mSprite == null) return null;
			mInst.mAtlas = mInst.mSprite.atlas;
			mInst.mName = mInst.mSprite.spriteName;
		}
		return mInst.mSprite;
	}

	public static void Set(UIAtlas atlas, string sprite)
	{
		UISprite sp = Target();
		if (sp == null) return;
		sp.atlas = atlas;
		sp.spriteName = sprite;
		sp.MakePixelPerfect();
	}

	public static void Clear()
	{
		UISprite sp = Target();
		if (sp == null) return;
		sp.atlas = mInst.mAtlas;
		sp.spriteName = mInst.mName;
		sp.MakePixelPerfect();
	}
}
