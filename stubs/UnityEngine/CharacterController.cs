// Stand-in for the engine's CharacterController (UnityEngine): a capsule that moves its transform; nothing blocks it.
// A move into or out of a trigger collider sends the trigger's object OnTriggerEnter / OnTriggerExit with the controller.
using System.Collections.Generic;

namespace UnityEngine
{
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		// No ground to fall through: a controller always stands.
		public bool isGrounded = true;
		List<Collider> m_triggers = new List<Collider>();

		public override Bounds bounds
		{
			get { return WorldBounds(center, new Vector3(radius * 2f, System.Math.Max(height, radius * 2f), radius * 2f)); }
		}

		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			Bounds b = bounds;
			List<Collider> now = new List<Collider>();
			foreach (GameObject go in UnityHost.AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is Collider col && col.isTrigger && col.enabled && Overlaps(b, col.bounds))
							now.Add(col);
			foreach (Collider c in now)
				if (!m_triggers.Contains(c))
					c.gameObject.SendMessage("OnTriggerEnter", this, SendMessageOptions.DontRequireReceiver);
			foreach (Collider c in m_triggers)
				if (!now.Contains(c))
					c.gameObject.SendMessage("OnTriggerExit", this, SendMessageOptions.DontRequireReceiver);
			m_triggers = now;
		}

		static bool Overlaps(Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
		}
	}
}
