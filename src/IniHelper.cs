using System.Collections.Generic;
using System.IO;

//setting.ini 读写: lines "[section]" and "key=value"; ';' starts a comment. Each call reads the file, so helpers on one file agree.
public class IniHelper
{
	public string path;

	public IniHelper(string INIPath)
	{
		path = INIPath;
	}

	//读值; "" when the file, section or key is missing
	public string IniReadValue(string Section, string Key)
	{
		if (!File.Exists(path))
		{
			return string.Empty;
		}
		string section = string.Empty;
		foreach (string raw in File.ReadAllLines(path))
		{
			string line = raw.Trim();
			if (line.StartsWith("[") && line.EndsWith("]"))
			{
				section = line.Substring(1, line.Length - 2).Trim();
			}
			else if (section == Section && !line.StartsWith(";"))
			{
				int eq = line.IndexOf('=');
				if (eq > 0 && line.Substring(0, eq).Trim() == Key)
				{
					return line.Substring(eq + 1).Trim();
				}
			}
		}
		return string.Empty;
	}

	//写值: replaces the key in its section, or adds it at the section's end (a new section at the file's end)
	public void IniWriteValue(string Section, string Key, string Value)
	{
		List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
		string section = null;
		int sectionEnd = -1;
		for (int i = 0; i < lines.Count; i++)
		{
			string line = lines[i].Trim();
			if (line.StartsWith("[") && line.EndsWith("]"))
			{
				section = line.Substring(1, line.Length - 2).Trim();
				if (section == Section)
				{
					sectionEnd = i + 1;
				}
				continue;
			}
			if (section != Section)
			{
				continue;
			}
			if (line.Length > 0)
			{
				sectionEnd = i + 1;
			}
			int eq = line.IndexOf('=');
			if (!line.StartsWith(";") && eq > 0 && line.Substring(0, eq).Trim() == Key)
			{
				lines[i] = Key + "=" + Value;
				File.WriteAllLines(path, lines);
				return;
			}
		}
		if (sectionEnd < 0)
		{
			if (lines.Count > 0 && lines[lines.Count - 1].Trim().Length > 0)
			{
				lines.Add(string.Empty);
			}
			lines.Add("[" + Section + "]");
			sectionEnd = lines.Count;
		}
		lines.Insert(sectionEnd, Key + "=" + Value);
		string dir = Path.GetDirectoryName(path);
		if (dir.Length > 0)
		{
			Directory.CreateDirectory(dir);
		}
		File.WriteAllLines(path, lines);
	}
}
