// Stand-in for the engine's AudioClip (UnityEngine): a sound asset, held by name and length (seconds) only.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}
}
