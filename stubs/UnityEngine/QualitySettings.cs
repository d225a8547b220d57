// Stand-in for the engine's QualitySettings (UnityEngine): holds the quality level set last; no renderer is rebuilt.
namespace UnityEngine
{
	public class QualitySettings
	{
		static int level;

		public static int GetQualityLevel()
		{
			return level;
		}

		public static void SetQualityLevel(int index)
		{
			level = index;
		}

		internal static void Reset()
		{
			level = 0;
		}
	}
}
