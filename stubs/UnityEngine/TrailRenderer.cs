// Stand-in for the engine's TrailRenderer (UnityEngine): holds the trail length in seconds.
namespace UnityEngine
{
	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}
}
