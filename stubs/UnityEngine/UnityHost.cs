// Part of the engine stand-in: the host's loop and scene (what the engine itself does around the scripts).
// The host API (data folder, set-up, run frames, input) is what the example and the tests call.
// Placeholder scene: no scene files exist, so a lookup by name or tag that finds nothing answers a blank
// placeholder object, as the scene would have held it; GetComponent on a placeholder adds the component.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Drives scripted objects through their life cycle in place of the engine, using static state
	/// that every caller shares, so Reset is needed between separate worlds. SetUp and level loads
	/// batch creation, so Awake and OnEnable wait until a whole build is attached. RunFrame swaps
	/// in the staged keys, buttons, mouse buttons and typed text, then sends Start, FixedUpdate and
	/// Update. It then fires due Invokes, steps coroutines, advances animations, sends LateUpdate
	/// and OnGUI, and resumes end-of-frame coroutines. Last come due destroys and any requested
	/// level load.
	/// </summary>
	public static class UnityHost
	{
		/// <summary>
		/// Frames advance game time by the fixed step handed to RunFrame, not by measured real time
		/// as in Unity; this default gives 30 frames a game second.
		/// </summary>
		public const float DefaultStep = 1f / 30f;

		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();

		static List<GameObject> s_objects = new List<GameObject>();
		static int s_batch;
		static List<Component> s_pending = new List<Component>();
		static List<Coroutine> s_coroutines = new List<Coroutine>();
		static List<Invocation> s_invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		static GameObject s_placeholderRoot;
		static string s_levelToLoad;
		static Action<string> s_levelScene;
		static Dictionary<string, int> s_levels = new Dictionary<string, int>();
		internal static int frameCount;

		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
		internal static bool[] mouse = new bool[3], mouseBefore = new bool[3], mouseNext = new bool[3];
		internal static HashSet<string> buttons = new HashSet<string>(), buttonsBefore = new HashSet<string>(), buttonsNext = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector3 mousePosition;
		internal static string inputString = "", inputStringNext = "";

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		// ---- host API ----

		public static void SetDataFolder(string path) { Application.s_dataPath = System.IO.Path.GetFullPath(path).Replace('\\', '/').TrimEnd('/'); }
		public static void SetSaveFolder(string path)
		{
			Application.s_persistentDataPath = System.IO.Path.GetFullPath(path).Replace('\\', '/').TrimEnd('/');
			PlayerPrefs.Unload();
		}

		// Objects and components made inside get Awake only once all are attached, as a scene load does.
		public static void SetUp(Action build) { Batch(() => { build(); return 0; }); }

		// What a level's scene holds: the host builds it as each level loads, before OnLevelWasLoaded.
		public static void SetLevelScene(Action<string> build) { s_levelScene = build; }

		public static void RunFrames(int count, float step = DefaultStep)
		{
			for (int i = 0; i < count; i++)
				RunFrame(step);
		}

		public static void SetKey(KeyCode key, bool down) { if (down) keysNext.Add(key); else keysNext.Remove(key); }
		public static void SetMouseButton(int button, bool down) { mouseNext[button] = down; }
		public static void SetMousePosition(Vector3 position) { mousePosition = position; }
		public static void SetButton(string name, bool down) { if (down) buttonsNext.Add(name); else buttonsNext.Remove(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetInputString(string text) { inputStringNext = text ?? ""; }

		// A new, empty world: every object gone, time and input back to zero.
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go);
			s_objects.Clear();
			s_pending.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_placeholderRoot = null;
			s_levelToLoad = null;
			s_levelScene = null;
			s_batch = 0;
			Time.Reset();
			Screen.Reset();
			QualitySettings.Reset();
			keys.Clear(); keysBefore.Clear(); keysNext.Clear();
			buttons.Clear(); buttonsBefore.Clear(); buttonsNext.Clear();
			mouse = new bool[3]; mouseBefore = new bool[3]; mouseNext = new bool[3];
			axes.Clear();
			mousePosition = Vector3.zero;
			inputString = inputStringNext = "";
			Log.Clear();
			Errors.Clear();
			Application.s_loadedLevelName = "";
			Application.s_loadedLevel = 0;
			frameCount = 0;
			QuitRequested = false;
		}

		public static void RunFrame(float step = DefaultStep)
		{
			frameCount++;
			Time.Advance(step);
			keysBefore = new HashSet<KeyCode>(keys); keys = new HashSet<KeyCode>(keysNext);
			buttonsBefore = new HashSet<string>(buttons); buttons = new HashSet<string>(buttonsNext);
			mouseBefore = (bool[])mouse.Clone(); mouse = (bool[])mouseNext.Clone();
			inputString = inputStringNext; inputStringNext = "";

			foreach (MonoBehaviour b in Behaviours())
				if (b.m_awoken && !b.m_started && Runs(b))
				{
					b.m_started = true;
					Messages.Invoke(b, "Start", null, false);
				}
			// the fixed step at this frame rate: once a frame, before Update
			Call("FixedUpdate");
			Call("Update");
			RunInvokes();
			StepCoroutines(false);
			SampleAnimations();
			Call("LateUpdate");
			Call("OnGUI");
			StepCoroutines(true);
			EndOfFrame();
		}

		// ---- scene ----

		internal static IEnumerable<GameObject> AllObjects() { return s_objects.ToArray(); }

		internal static void Register(GameObject go) { s_objects.Add(go); }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects.ToArray())
				foreach (Component c in go.m_components)
					if (c is MonoBehaviour b)
						list.Add(b);
			return list;
		}

		static bool Runs(MonoBehaviour b) { return !b.m_destroyed && b.m_enabled && b.gameObject.activeInHierarchy; }

		// The playing clips move on with game time.
		static void SampleAnimations()
		{
			foreach (GameObject go in s_objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components.ToArray())
						if (c is Animation a && !c.m_destroyed && a.m_enabled)
							a.Advance(Time.deltaTime);
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.m_started && Runs(b) && Messages.Has(b, message))
					Messages.Invoke(b, message, null, false);
		}

		internal static T Batch<T>(Func<T> build)
		{
			s_batch++;
			T result;
			try
			{
				result = build();
			}
			finally
			{
				s_batch--;
			}
			if (s_batch == 0)
			{
				List<Component> pending = new List<Component>(s_pending);
				s_pending.Clear();
				foreach (Component c in pending)
					if (!c.m_destroyed && c.gameObject.activeInHierarchy)
						Wake(c);
			}
			return result;
		}

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour) || !c.gameObject.m_inScene)
				return;
			if (s_batch > 0)
				s_pending.Add(c);
			else if (c.gameObject.activeInHierarchy)
				Wake(c);
		}

		static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.m_awoken)
				return;
			b.m_awoken = true;
			Messages.Invoke(b, "Awake", null, false);
			if (b.m_enabled && !b.m_destroyed)
				Messages.Invoke(b, "OnEnable", null, false);
		}

		// Visits an object and the children that are active themselves.
		static void Visit(GameObject go, Action<MonoBehaviour> action)
		{
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour b && !c.m_destroyed)
					action(b);
			foreach (Transform child in go.transform.m_children.ToArray())
				if (child.gameObject.m_activeSelf)
					Visit(child.gameObject, action);
		}

		internal static void Activated(GameObject go)
		{
			if (!go.m_inScene)
				return;
			Visit(go, b =>
			{
				if (!b.m_awoken)
				{
					if (s_batch > 0)
						s_pending.Add(b);
					else
						Wake(b);
				}
				else if (b.m_enabled)
					Messages.Invoke(b, "OnEnable", null, false);
			});
		}

		internal static void Deactivating(GameObject go)
		{
			Visit(go, b =>
			{
				if (b.m_awoken && b.m_enabled)
					Messages.Invoke(b, "OnDisable", null, false);
				StopCoroutines(b);
			});
		}

		internal static void Reparented(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now && !wasActive)
				Activated(go);
			else if (wasActive && !now)
				Visit(go, b =>
				{
					if (b.m_awoken && b.m_enabled)
						Messages.Invoke(b, "OnDisable", null, false);
					StopCoroutines(b);
				});
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (b == null || !b.gameObject.activeInHierarchy)
				return;
			if (!b.m_awoken)
			{
				if (b.m_enabled)
					Wake(b);
				return;
			}
			Messages.Invoke(b, b.m_enabled ? "OnEnable" : "OnDisable", null, false);
		}

		internal static GameObject FindByPath(string path)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			bool anyInactive = false;
			foreach (GameObject go in s_objects)
			{
				if (go.m_destroyed || !Matches(go.transform, parts, rooted))
					continue;
				if (go.activeInHierarchy)
					return go;
				anyInactive = true;
			}
			if (anyInactive)
				return null;
			// nothing of that name: the scene would have held it
			Transform t = null;
			foreach (GameObject go in s_objects)
				if (!go.m_destroyed && go.name == parts[0] && go.activeInHierarchy)
				{
					t = go.transform;
					break;
				}
			if (t == null)
			{
				t = new GameObject(parts[0], true, true).transform;
				t.SetParentLocal(PlaceholderRoot().transform);
			}
			for (int i = 1; i < parts.Length; i++)
			{
				Transform next = null;
				foreach (Transform c in t.m_children)
					if (c.gameObject.name == parts[i])
						next = c;
				if (next == null)
				{
					next = new GameObject(parts[i], true, true).transform;
					next.SetParentLocal(t);
				}
				t = next;
			}
			return t.gameObject;
		}

		static bool Matches(Transform t, string[] parts, bool rooted)
		{
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (t == null || t.gameObject.name != parts[i])
					return false;
				t = t.parent;
			}
			return !rooted || t == null;
		}

		static GameObject PlaceholderRoot()
		{
			if (!s_placeholderRoot)
				s_placeholderRoot = new GameObject("UI Root", true, true);
			return s_placeholderRoot;
		}

		internal static GameObject FindByTag(string tag)
		{
			foreach (GameObject go in s_objects)
				if (!go.m_destroyed && go.tag == tag && go.activeInHierarchy)
					return go;
			GameObject placeholder = new GameObject(tag, true, true);
			placeholder.tag = tag;
			return placeholder;
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(routine);
			Step(co);
			if (!co.done)
				s_coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.waitFor = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					break;
				}
				if (!moved)
				{
					co.stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.waitFor = current is WaitForSeconds wait ? Time.time + wait.seconds : current;
				co.frame = frameCount;
				return;
			}
			co.done = true;
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.waitFor;
			if (w is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame || co.frame >= frameCount)
				return false;
			if (w is float until)
				return Time.time >= until;
			if (w is Coroutine other)
				return other.done;
			if (w is WWW www)
				return www.isDone;
			return true;
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.done)
					continue;
				if (co.owner.m_destroyed)
				{
					co.done = true;
					continue;
				}
				if (Ready(co, endOfFrame))
					Step(co);
			}
			s_coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_coroutines)
				if (co.owner == owner)
					co.done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			s_invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in s_invokes.ToArray())
			{
				if (inv.owner.m_destroyed)
				{
					s_invokes.Remove(inv);
					continue;
				}
				if (Time.time < inv.time || !s_invokes.Contains(inv))
					continue;
				s_invokes.Remove(inv);
				Messages.Invoke(inv.owner, inv.method, null, false);
			}
		}

		// ---- destroy and level load ----

		internal static void ScheduleDestroy(Object obj, float time)
		{
			s_destroys.Add(new KeyValuePair<Object, float>(obj, time));
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in s_destroys.ToArray())
				if (d.Value <= Time.time)
				{
					s_destroys.Remove(d);
					if (d.Key)
						DestroyNow(d.Key);
				}
			if (s_levelToLoad != null)
			{
				string level = s_levelToLoad;
				s_levelToLoad = null;
				foreach (GameObject go in s_objects.ToArray())
					if (!go.m_destroyed && go.transform.parent == null && !go.m_keepOnLoad)
						DestroyNow(go);
				Application.s_loadedLevelName = level;
				Application.s_loadedLevel = LevelIndex(level);
				if (s_levelScene != null)
					SetUp(() => s_levelScene(level));
				foreach (MonoBehaviour b in Behaviours())
					if (b.m_awoken && Runs(b))
						Messages.Invoke(b, "OnLevelWasLoaded", Application.s_loadedLevel, true);
			}
		}

		/// <summary>
		/// Unlike Unity, where a level's index comes from the build settings, this stub numbers
		/// level names in the order they are first seen, starting at 0, and keeps that numbering
		/// across Reset.
		/// </summary>
		internal static int LevelIndex(string level)
		{
			int index;
			if (!s_levels.TryGetValue(level, out index))
			{
				index = s_levels.Count;
				s_levels[level] = index;
			}
			return index;
		}

		internal static void LoadLevel(string name) { s_levelToLoad = name; }

		// Set once the game asks to quit; the host then stops running frames.
		public static bool QuitRequested { get; private set; }

		/// <summary>
		/// Unlike Application.Quit in a built Unity player, nothing shuts down here: the flag is
		/// set and OnApplicationQuit goes out at once to every awoken behaviour, enabled or not.
		/// </summary>
		internal static void Quit()
		{
			QuitRequested = true;
			foreach (MonoBehaviour b in Behaviours())
				if (b.m_awoken)
					Messages.Invoke(b, "OnApplicationQuit", null, false);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy)
					Deactivating(go);
				DestroyTree(go);
				go.transform.Detach();
				return;
			}
			Component c = obj as Component;
			if (c != null && !(c is Transform))
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null)
				{
					if (b.m_awoken && b.m_enabled && b.gameObject.activeInHierarchy)
						Messages.Invoke(b, "OnDisable", null, false);
					if (b.m_awoken)
						Messages.Invoke(b, "OnDestroy", null, false);
					Forget(b);
				}
				c.m_destroyed = true;
				c.gameObject.m_components.Remove(c);
				return;
			}
			obj.m_destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.m_children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_awoken)
					Messages.Invoke(b, "OnDestroy", null, false);
				if (b != null)
					Forget(b);
				c.m_destroyed = true;
			}
			go.m_destroyed = true;
			s_objects.Remove(go);
		}

		static void Forget(MonoBehaviour b)
		{
			StopCoroutines(b);
			CancelInvoke(b, null);
		}
	}
}
