// Stand-in for the map toolkit: the registry of its objects (KGFAccessor) and the map system's display modes.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class KGFAccessor
{
	static List<object> s_objects = new List<object>();

	public static void AddKGFObject(object obj)
	{
		if (!s_objects.Contains(obj))
			s_objects.Add(obj);
	}

	public static void RemoveKGFObject(object obj) { s_objects.Remove(obj); }

	public static T GetObject<T>() where T : class
	{
		foreach (object o in s_objects)
		{
			UnityEngine.Object uo = o as UnityEngine.Object;
			if (o is T t && (ReferenceEquals(uo, null) || uo))
				return t;
		}
		return null;
	}
}

public class KGFMapSystem : MonoBehaviour
{
	bool m_bFullscreen;
	bool m_bModeStatic;
	bool m_bClickUsed;
	float m_fZoom = 1f;

	void Awake() { KGFAccessor.AddKGFObject(this); }
	void OnDestroy() { KGFAccessor.RemoveKGFObject(this); }

	public bool GetFullscreen() { return m_bFullscreen; }
	public void SetFullscreen(bool bFullscreen) { m_bFullscreen = bFullscreen; }
	public bool GetModeStatic() { return m_bModeStatic; }
	public void SetModeStatic(bool bStatic) { m_bModeStatic = bStatic; }
	// Marks the current click as handled by the map's buttons, so the map itself ignores it.
	public void SetClickUsed() { m_bClickUsed = true; }
	public void ZoomIn() { m_fZoom = Math.Min(4f, m_fZoom * 2f); }
	public void ZoomOut() { m_fZoom = Math.Max(0.25f, m_fZoom / 2f); }
}
