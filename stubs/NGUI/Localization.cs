// Stand-in for the NGUI toolkit's Localization with the game's additions; text format: one `key=value` per line (split at the first '=', both sides trimmed, `\n` in a value is a line break; other lines ignored).
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInst;
	// Static, so the texts loaded through instance stay when the scene's UIChineseObj takes over.
	static Dictionary<string, string> mDict = new Dictionary<string, string>();

	public static Localization instance
	{
		get
		{
			if (mInst == null)
			{
				GameObject go = new GameObject("_Localization");
				DontDestroyOnLoad(go);
				mInst = go.AddComponent<Localization>();
			}
			return mInst;
		}
	}

	public void InitAwake()
	{
		mInst = this;
	}

	public void LoadUIInfo(TextAsset asset)
	{
		if (asset == null || asset.text == null) return;
		foreach (string raw in asset.text.Split('\n'))
		{
			int eq = raw.IndexOf('=');
			if (eq <= 0) continue;
			string key = raw.Substring(0, eq).Trim();
			if (key.Length > 0) mDict[key] = raw.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
	}

	public static string Localize(string key)
	{
		string val;
		return key != null && mDict.TryGetValue(key, out val) ? val : key;
	}
}
