// Stand-in for the engine's Input: keys, mouse, buttons and axes as the host set them for this frame.
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get { return UnityHost.mousePosition; } }
		public static string inputString { get { return UnityHost.inputString; } }

		public static bool GetKey(KeyCode key) { return UnityHost.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return UnityHost.keys.Contains(key) && !UnityHost.keysBefore.Contains(key); }

		public static bool GetMouseButton(int button) { return UnityHost.mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return UnityHost.mouse[button] && !UnityHost.mouseBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !UnityHost.mouse[button] && UnityHost.mouseBefore[button]; }

		public static bool GetButton(string name) { return UnityHost.buttons.Contains(name); }
		public static bool GetButtonDown(string name) { return UnityHost.buttons.Contains(name) && !UnityHost.buttonsBefore.Contains(name); }

		/// <summary>
		/// An axis missing from the host's table reads 0 here; Unity throws ArgumentException for
		/// an axis not set up.
		/// </summary>
		public static float GetAxis(string name)
		{
			float v;
			return UnityHost.axes.TryGetValue(name, out v) ? v : 0f;
		}

		public static void ResetInputAxes()
		{
			UnityHost.axes.Clear();
			UnityHost.keys.Clear();
			UnityHost.buttons.Clear();
			UnityHost.mouse = new bool[3];
		}
	}
}
