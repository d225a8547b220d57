// Stand-in for the engine's MeshFilter (UnityEngine): holds the mesh a MeshRenderer draws.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh mesh;
	}
}
