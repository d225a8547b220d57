// Stand-in for the engine's MeshRenderer (UnityEngine): draws a MeshFilter's mesh (state only).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
