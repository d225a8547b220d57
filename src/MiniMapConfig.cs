using System;

//小地图配置: the scenes' display names, parallel to SceneName; None and the names that are not scenes
//(Null, CurrentScene) are empty. A name is the text "SceneName-<scene>", else the scene name itself.
public static class MiniMapConfig
{
	public static string[] chinaSceneName
	{
		get
		{
			string[] names = Enum.GetNames(typeof(SceneName));
			string[] showNames = new string[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				showNames[i] = string.Empty;
				if (names[i] != "None" && names[i] != "Null" && names[i] != "CurrentScene")
				{
					string key = "SceneName-" + names[i];
					string text = Localization.Localize(key);
					showNames[i] = text == key || text == string.Empty ? names[i] : text;
				}
			}
			return showNames;
		}
	}

	//英文场景名转显示名, empty for a name that is no scene
	public static string GetChinaSceneName(string engName)
	{
		int i = Array.IndexOf(Enum.GetNames(typeof(SceneName)), engName);
		if (i < 0)
		{
			return string.Empty;
		}
		return chinaSceneName[i];
	}
}
