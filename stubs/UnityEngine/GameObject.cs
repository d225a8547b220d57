// Stand-in for the engine's GameObject: components, activity, tags and layers, lookup by name and tag (with the placeholder scene).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_placeholder;
		internal bool m_keepOnLoad;
		internal bool m_inScene = true;
		Transform m_transform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true, false) { }
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}
		internal GameObject(string name, bool active, bool placeholder, bool inScene = true)
		{
			this.name = name;
			m_activeSelf = active;
			m_placeholder = placeholder;
			m_inScene = inScene;
			m_transform = new Transform();
			m_transform.gameObject = this;
			m_components.Add(m_transform);
			if (inScene)
				UnityHost.Register(this);
		}

		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get { return m_activeSelf && m_inScene && !m_destroyed && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			if (!value && activeInHierarchy)
				UnityHost.Deactivating(this);
			m_activeSelf = value;
			if (value && activeInHierarchy)
				UnityHost.Activated(this);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = AddComponentUninitialised(type);
			UnityHost.Added(c);
			return c;
		}
		internal Component AddComponentUninitialised(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			m_components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			// Unlike Unity's GetComponent, which never attaches anything, a lookup on a
			// placeholder object that finds no match adds the component and returns it.
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c))
					return c;
			// a placeholder object holds what the scene would have given it
			if (m_placeholder && !m_destroyed && !type.IsAbstract && typeof(Component).IsAssignableFrom(type))
				return AddComponent(type);
			return null;
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components)
				if (!c.m_destroyed && c is T t)
					list.Add(t);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			Collect(this, typeof(T), includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, Type type, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c))
					list.Add((T)(object)c);
			foreach (Transform child in go.transform.m_children)
				Collect(child.gameObject, type, includeInactive, list);
		}

		/// <summary>
		/// The options argument is ignored in this stub, so nothing is logged when no script has
		/// the method; Unity logs an error under RequireReceiver.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true); }

		public static GameObject Find(string name) { return UnityHost.FindByPath(name); }
		public static GameObject FindWithTag(string tag) { return UnityHost.FindByTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return UnityHost.FindByTag(tag); }
	}
}
