// Stand-in for the NGUI toolkit's NGUITools: children, sprites, widget colliders, the UI camera of a layer and UI sounds.
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;
	static AudioSource mSource;

	// Plays on one shared source, scaled by soundVolume; null when silent.
	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		volume *= soundVolume;
		if (clip == null || volume <= 0.01f) return null;
		if (mSource == null)
		{
			GameObject go = new GameObject("NGUI Sound");
			Object.DontDestroyOnLoad(go);
			mSource = go.AddComponent<AudioSource>();
		}
		mSource.clip = clip;
		mSource.volume = volume;
		mSource.Play();
		return mSource;
	}

	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject("GameObject");
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// A new child sprite drawn above the widgets already under go.
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) if (w.depth > depth) depth = w.depth;
		GameObject child = AddChild(go);
		child.name = "Sprite";
		UISprite sp = child.AddComponent<UISprite>();
		UIAtlas.Sprite entry = atlas != null ? atlas.GetSprite(spriteName) : null;
		sp.type = (entry == null || entry.inner.Equals(entry.outer)) ? UISprite.Type.Simple : UISprite.Type.Sliced;
		sp.atlas = atlas;
		sp.spriteName = spriteName;
		sp.depth = depth + 1;
		return sp;
	}

	// A box collider (added when missing) sized to the widgets under go.
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}

	// The first active, enabled camera that draws the layer.
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (GameObject go in UnityHost.AllObjects())
		{
			if (!go.activeInHierarchy) continue;
			foreach (Camera cam in go.GetComponents<Camera>())
				if (cam.enabled && (cam.cullingMask & mask) != 0) return cam;
		}
		return null;
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}
