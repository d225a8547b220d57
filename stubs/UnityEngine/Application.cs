// Stand-in for the engine's Application: the data folder the host sets, the loaded level, LoadLevel and Quit.
namespace UnityEngine
{
	public static class Application
	{
		internal static string s_dataPath = System.IO.Directory.GetCurrentDirectory().Replace('\\', '/') + "/Assets";
		internal static string s_persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-standin").Replace('\\', '/');
		internal static string s_loadedLevelName = "";
		internal static int s_loadedLevel;

		public static string dataPath { get { return s_dataPath; } }
		public static string persistentDataPath { get { return s_persistentDataPath; } }
		public static string loadedLevelName { get { return s_loadedLevelName; } }
		public static int loadedLevel { get { return s_loadedLevel; } }

		// As in the engine, the level changes at the end of the frame.
		public static void LoadLevel(string name) { UnityHost.LoadLevel(name); }

		public static void Quit() { UnityHost.Quit(); }
	}
}
