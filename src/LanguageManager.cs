using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

//任务文本: the packs in StreamingAssets/TaskInfo, one "key=value" a line as in UIWindowChinese
public class LanguageManager
{
	private Hashtable texts = new Hashtable();
	//包名 -> the keys it brought, so a pack loaded again replaces its own texts
	private Hashtable packKeys = new Hashtable();

	//every pack in StreamingAssets/TaskInfo but the UI texts (Localization's); they load one by one
	public void TaskLoadToPack()
	{
		string folder = Application.dataPath + "/StreamingAssets/TaskInfo";
		if (!Directory.Exists(folder))
		{
			return;
		}
		foreach (string file in Directory.GetFiles(folder, "*.ABdata"))
		{
			string name = Path.GetFileNameWithoutExtension(file);
			if (name != "UIWindowChinese")
			{
				Main.assetMgr.LoadTaskInfo(name);
			}
		}
	}

	public void LoadAnTxTEx(string text, string packName)
	{
		List<string> oldKeys = (List<string>)packKeys[packName];
		if (oldKeys != null)
		{
			foreach (string key in oldKeys)
			{
				texts.Remove(key);
			}
		}
		List<string> keys = new List<string>();
		packKeys[packName] = keys;
		if (text == null)
		{
			return;
		}
		foreach (string raw in text.Split('\n'))
		{
			int eq = raw.IndexOf('=');
			if (eq <= 0)
			{
				continue;
			}
			string key = raw.Substring(0, eq).Trim();
			if (key.Length > 0)
			{
				texts[key] = raw.Substring(eq + 1).Trim().Replace("\\n", "\n");
				keys.Add(key);
			}
		}
	}

	//未加载的键返回键本身
	public string GetText(string key)
	{
		if (key == null)
		{
			return string.Empty;
		}
		string text = (string)texts[key];
		return text != null ? text : key;
	}
}
