// Part of the engine stand-in: reads the stand-in's bundle format, JSON {"type": "<class name>", ...public fields}, into that class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class BundleReader
	{
		internal static Object Read(string name, string text)
		{
			string trimmed = text.TrimStart('\uFEFF', ' ', '\t', '\r', '\n');
			if (trimmed.StartsWith("{"))
			{
				try
				{
					using (JsonDocument doc = JsonDocument.Parse(trimmed))
					{
						JsonElement type;
						if (doc.RootElement.TryGetProperty("type", out type) && type.ValueKind == JsonValueKind.String)
						{
							Object asset = (Object)Convert(doc.RootElement, FindType(type.GetString()));
							if (asset.name == "")
								asset.name = name;
							return asset;
						}
					}
				}
				catch (JsonException)
				{
				}
			}
			TextAsset t = new TextAsset();
			t.name = name;
			t.m_text = text;
			return t;
		}

		static Dictionary<string, Type> s_types = new Dictionary<string, Type>();

		static Type FindType(string name)
		{
			Type found;
			if (s_types.TryGetValue(name, out found))
				return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null)
				{
					s_types[name] = t;
					return t;
				}
			}
			throw new TypeLoadException("Bundle asset type not found: " + name);
		}

		static object Convert(JsonElement e, Type type)
		{
			if (e.ValueKind == JsonValueKind.Null)
				return null;
			if (type == typeof(string))
				return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (type.IsEnum)
				return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt64());
			if (type == typeof(bool))
				return e.ValueKind == JsonValueKind.String ? bool.Parse(e.GetString()) : e.GetBoolean();
			if (type.IsPrimitive || type == typeof(decimal))
				return System.Convert.ChangeType(e.ValueKind == JsonValueKind.String ? (object)e.GetString() : e.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
			if (type == typeof(object))
				return Plain(e);
			if (type.IsArray)
			{
				Type et = type.GetElementType();
				Array arr = Array.CreateInstance(et, e.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in e.EnumerateArray())
					arr.SetValue(Convert(item, et), i++);
				return arr;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(Convert(item, type.GetGenericArguments()[0]));
				return list;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary dict = (IDictionary)Activator.CreateInstance(type);
				Type[] args = type.GetGenericArguments();
				foreach (JsonProperty p in e.EnumerateObject())
					dict[Key(p.Name, args[0])] = Convert(p.Value, args[1]);
				return dict;
			}
			if (type == typeof(ArrayList))
			{
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(Plain(item));
				return list;
			}
			if (type == typeof(Hashtable))
			{
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject())
				{
					int n;
					table[int.TryParse(p.Name, out n) ? (object)n : p.Name] = Plain(p.Value);
				}
				return table;
			}
			if (e.ValueKind == JsonValueKind.String && typeof(Object).IsAssignableFrom(type))
				return Resources.Placeholder(e.GetString(), type);
			JsonElement typeName;
			if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("type", out typeName) && typeName.ValueKind == JsonValueKind.String)
			{
				Type named = FindTypeOrNull(typeName.GetString());
				if (named != null && type.IsAssignableFrom(named))
					type = named;
			}
			return Fill(e, type);
		}

		static Type FindTypeOrNull(string name)
		{
			try
			{
				return FindType(name);
			}
			catch (TypeLoadException)
			{
				return null;
			}
		}

		static object Fill(JsonElement e, Type type)
		{
			object target;
			if (type == typeof(GameObject))
				target = new GameObject("", true, true, false);
			else if (typeof(ScriptableObject).IsAssignableFrom(type))
				target = ScriptableObject.CreateInstance(type);
			else
				target = Activator.CreateInstance(type, true);
			foreach (JsonProperty p in e.EnumerateObject())
			{
				if (p.Name == "type" && p.Value.ValueKind == JsonValueKind.String && p.Value.GetString() == type.Name)
					continue;
				FieldInfo f = type.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null)
				{
					f.SetValue(target, Convert(p.Value, f.FieldType));
					continue;
				}
				PropertyInfo prop = type.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public);
				if (prop != null && prop.CanWrite)
					prop.SetValue(target, Convert(p.Value, prop.PropertyType));
			}
			return target;
		}

		static object Key(string name, Type type)
		{
			if (type == typeof(string))
				return name;
			if (type.IsEnum)
				return Enum.Parse(type, name);
			return System.Convert.ChangeType(name, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		static object Plain(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Number:
					int i;
					if (e.TryGetInt32(out i))
						return i;
					return (float)e.GetDouble();
				case JsonValueKind.Array:
					ArrayList list = new ArrayList();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(Plain(item));
					return list;
				case JsonValueKind.Object:
					Hashtable table = new Hashtable();
					foreach (JsonProperty p in e.EnumerateObject())
						table[p.Name] = Plain(p.Value);
					return table;
			}
			return null;
		}
	}
}
