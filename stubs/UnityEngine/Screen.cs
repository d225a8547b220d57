// Stand-in for the engine's Screen (UnityEngine): a 1280x720 window on a 1920x1080 desktop; SetResolution changes the window.
namespace UnityEngine
{
	public class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen;
		public static bool showCursor = true;

		static Resolution Mode(int w, int h)
		{
			return new Resolution { width = w, height = h, refreshRate = 60 };
		}

		// The desktop's mode.
		public static Resolution currentResolution { get { return Mode(1920, 1080); } }

		// The modes the display offers (the older engine name of Screen.resolutions).
		public static Resolution[] GetResolution
		{
			get
			{
				return new Resolution[] { Mode(800, 600), Mode(1024, 768), Mode(1280, 720), Mode(1280, 1024), Mode(1366, 768), Mode(1600, 900), Mode(1920, 1080) };
			}
		}

		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
		}

		internal static void Reset()
		{
			SetResolution(1280, 720, false);
		}
	}
}
