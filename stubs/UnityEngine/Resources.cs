// Stand-in for the engine's Resources: there is no art, so a load answers a blank placeholder of the asked type
// (a GameObject named after the path when no type is asked); LoadAll answers one per file in Assets/Resources/<path>.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }

		public static Object Load(string path, Type type)
		{
			return Placeholder(path.Substring(path.LastIndexOf('/') + 1), type);
		}

		public static Object[] LoadAll(string path, Type type)
		{
			List<Object> list = new List<Object>();
			string dir = Path.Combine(Application.dataPath, "Resources", path);
			if (Directory.Exists(dir))
			{
				string[] files = Directory.GetFiles(dir);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string f in files)
					list.Add(Placeholder(Path.GetFileNameWithoutExtension(f), type));
			}
			return list.ToArray();
		}

		internal static Object Placeholder(string name, Type type)
		{
			Object o;
			if (type == null || type == typeof(GameObject) || type == typeof(Object))
				o = new GameObject(name, true, true, false);
			else if (type == typeof(Texture))
				o = new Texture2D(8, 8);
			else if (typeof(ScriptableObject).IsAssignableFrom(type))
				o = ScriptableObject.CreateInstance(type);
			else if (typeof(Component).IsAssignableFrom(type))
				o = new GameObject(name, true, true, false).AddComponent(type);
			else
				o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		// Unused assets are freed by the engine's memory manager; the stand-in keeps none apart from what the game holds.
		public static void UnloadUnusedAssets() { }
	}
}
