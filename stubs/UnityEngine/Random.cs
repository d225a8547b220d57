// Stand-in for the engine's Random (UnityEngine): a seeded generator, so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Rng = new System.Random(12345);

		// 0..1, both ends included.
		public static float value { get { return s_Rng.Next(0, 16777217) / 16777216f; } }

		// max excluded; min when the range is empty.
		public static int Range(int min, int max) { return max > min ? s_Rng.Next(min, max) : min; }

		// Both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}
