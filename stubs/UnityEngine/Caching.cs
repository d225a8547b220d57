// Stand-in for the engine's Caching (UnityEngine): the stand-in keeps no download cache, so cleaning it always succeeds.
namespace UnityEngine
{
	public class Caching
	{
		public static bool CleanCache()
		{
			return true;
		}
	}
}
