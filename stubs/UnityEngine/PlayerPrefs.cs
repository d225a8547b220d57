// Stand-in for the engine's PlayerPrefs: key/value settings kept in one file in the save folder.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Unload() { s_values = null; }

		static Dictionary<string, string> Values()
		{
			if (s_values == null)
			{
				s_values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0)
							s_values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
					}
			}
			return s_values;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values().TryGetValue(key, out v) ? v : defaultValue;
		}

		/// <summary>
		/// Each SetString rewrites the whole file at once; the engine keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetString(string key, string value)
		{
			Values()[key] = value ?? "";
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in s_values)
				lines.Add(p.Key + "\t" + p.Value.Replace("\\", "\\\\").Replace("\n", "\\n"));
			File.WriteAllLines(FilePath, lines);
		}
	}
}
