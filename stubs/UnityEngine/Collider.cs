// Stand-in for the engine's Collider (UnityEngine): holds whether it is on and whether it is a trigger, and answers its world bounds;
// no physics runs (a CharacterController's move finds the triggers it enters).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds { get { return WorldBounds(Vector3.zero, Vector3.zero); } }

		// Axis-aligned box of a local centre and size under the transform's position, rotation and scale.
		protected Bounds WorldBounds(Vector3 center, Vector3 size)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + transform.rotation * new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			return new Bounds(c, new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), System.Math.Abs(size.z * s.z)));
		}
	}
}
