// Stand-in for the engine's GUIStyle (UnityEngine): the look of a GUI control; nothing is drawn, so it holds nothing.
namespace UnityEngine
{
	public class GUIStyle
	{
	}
}
