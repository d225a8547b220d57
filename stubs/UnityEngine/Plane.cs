// Stand-in for the engine's Plane (UnityEngine): unit normal and distance from the origin.
namespace UnityEngine
{
	public struct Plane
	{
		Vector3 m_Normal;
		float m_Distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			m_Normal = inNormal.normalized;
			m_Distance = -Vector3.Dot(m_Normal, inPoint);
		}


		// enter: distance along the ray to the plane; false when parallel or behind the origin.
		public bool Raycast(Ray ray, out float enter)
		{
			float vd = Vector3.Dot(ray.direction, m_Normal);
			float od = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
			if (Mathf.Approximately(vd, 0f))
			{
				enter = 0f;
				return false;
			}
			enter = od / vd;
			return enter > 0f;
		}
	}
}
