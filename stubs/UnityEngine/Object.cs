// Stand-in for the engine's UnityEngine.Object: names, destroyed-equals-null, Destroy, Instantiate, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextID = 1;
		int m_id = s_nextID++;
		string m_name = "";
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value ?? ""; } }

		public int GetInstanceID() { return m_id; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		/// <summary>
		/// Equals here compares references only, so a destroyed object does not equal null through
		/// Equals; the engine's Equals follows the same null rule as its == operator.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return m_id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			UnityHost.ScheduleDestroy(obj, Time.time + t);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
				return;
			UnityHost.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component c)
				go = c.gameObject;
			if (go != null)
				go.transform.root.gameObject.m_keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return Instantiate(original, null, false, Vector3.zero, Quaternion.identity);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate(original, null, true, position, rotation);
		}
		static Object Instantiate(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			if (srcGo == null && original is Component c)
				srcGo = c.gameObject;
			if (srcGo == null)
			{
				// Assets and other objects that are not on a GameObject are copied with a shallow
				// clone here, so any array or class instance they hold is shared with the
				// original; the engine builds the copy from serialized data instead.
				Object copy = (Object)original.MemberwiseClone();
				copy.m_id = s_nextID++;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = UnityHost.Batch(() => CloneTree(srcGo, null, map));
			clone.name = srcGo.name + "(Clone)";
			if (place)
			{
				clone.transform.position = position;
				clone.transform.rotation = rotation;
			}
			if (original is Component)
				return map[original];
			return clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			// copy the objects first, then the components' fields with references inside the tree remapped
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneObjects(src, parent, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs)
				CopyFields(p.Key, p.Value, map);
			return root;
		}

		static GameObject CloneObjects(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name, src.m_activeSelf, src.m_placeholder);
			map[src] = go;
			go.layer = src.layer;
			go.tag = src.tag;
			Transform t = go.transform;
			map[src.transform] = t;
			if (parent != null)
				t.SetParentLocal(parent);
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed)
					continue;
				Component copy = go.AddComponentUninitialised(c.GetType());
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.m_children.ToArray())
				CloneObjects(child.gameObject, t, map, pairs);
			return go;
		}

		// As the engine does, only the serialized fields are copied (public or [SerializeField], of serializable types);
		// references into the copied tree point at the copies.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != null && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f))
						f.SetValue(to, Copy(f.GetValue(from), map));
			if (from is Behaviour b)
				((Behaviour)to).m_enabled = b.m_enabled;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
				return false;
			return Serializable(f.FieldType);
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(t.GetGenericArguments()[0]);
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static object Copy(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum)
				return v;
			Object uo = v as Object;
			if (!ReferenceEquals(uo, null))
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			if (v is Array array)
			{
				Array arr = (Array)array.Clone();
				for (int i = 0; i < arr.Length; i++)
					arr.SetValue(Copy(arr.GetValue(i), map), i);
				return arr;
			}
			if (v is IList items)
			{
				IList list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in items)
					list.Add(Copy(e, map));
				return list;
			}
			// Fields of this nested object that are not serialized still come across from the
			// source through the shallow clone, sharing any reference they hold; in the engine's
			// copy, such fields do not take their values from the source.
			object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
			foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (Serialized(f))
					f.SetValue(copy, Copy(f.GetValue(v), map));
			return copy;
		}
	}
}
