// Stand-in for the engine's Mesh (UnityEngine): holds vertices and triangles.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
		}
	}
}
