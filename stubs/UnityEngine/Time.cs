// Stand-in for the engine's Time: game time advanced by the host loop's fixed step.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			realtimeSinceStartup += step;
		}

		internal static void Reset()
		{
			deltaTime = time = realtimeSinceStartup = 0f;
			timeScale = 1f;
		}
	}
}
