// Stand-in for the engine's CharacterController (UnityEngine): a capsule that moves its transform; nothing blocks it.
namespace UnityEngine
{
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		// No ground to fall through: a controller always stands.
		public bool isGrounded = true;

		public override Bounds bounds
		{
			get { return WorldBounds(center, new Vector3(radius * 2f, System.Math.Max(height, radius * 2f), radius * 2f)); }
		}

		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
		}
	}
}
