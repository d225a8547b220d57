// Stand-in for the engine's immediate-mode GUI (UnityEngine): there is no screen, so drawing calls draw nothing; controls hand back their value.
namespace UnityEngine
{
	public class GUI
	{
		public static Color color = Color.white;
		public static int depth;

		public static void Label(Rect position, string text, GUIStyle style)
		{
			// No screen to draw on.
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			// No screen to draw on.
		}

		// Without user input the text stays as given.
		public static string TextField(Rect position, string text)
		{
			return text;
		}

		// Without user input the value stays, kept inside the slider's range.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			float lo = System.Math.Min(leftValue, rightValue), hi = System.Math.Max(leftValue, rightValue);
			return System.Math.Clamp(value, lo, hi);
		}
	}
}
