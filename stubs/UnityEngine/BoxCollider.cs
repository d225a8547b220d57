// Stand-in for the engine's BoxCollider (UnityEngine): holds its box.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		public override Bounds bounds { get { return WorldBounds(center, size); } }
	}
}
