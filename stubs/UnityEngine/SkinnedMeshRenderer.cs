// Stand-in for the engine's SkinnedMeshRenderer (UnityEngine): holds its mesh and material.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}
}
