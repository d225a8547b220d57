// Stand-in for the engine's AudioListener (UnityEngine): marks the object that hears; no device behind it.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
	}
}
