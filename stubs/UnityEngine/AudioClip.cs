// Stand-in for the engine's AudioClip (UnityEngine): a sound asset, held by name only.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
