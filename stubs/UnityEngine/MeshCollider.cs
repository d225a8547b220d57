// Stand-in for the engine's MeshCollider (UnityEngine): holds its mesh.
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}
}
