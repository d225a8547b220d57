using UnityEngine;

// 移动辅助计算
public class MoveAI
{
	//higher than this the two points are not on one level
	public static float s_fMaxHeightDiff = 1.5f;

	// Turns v about the up axis by i_fRad (radians); -90 degrees turns forward into right.
	public static Vector3 VectorRotate(Vector3 v, float i_fRad)
	{
		float c = Mathf.Cos(i_fRad);
		float s = Mathf.Sin(i_fRad);
		return new Vector3(v.x * c - v.z * s, v.y, v.x * s + v.z * c);
	}

	// The point i_fDistance from the target towards self; zero when there is none (same point, or another level).
	public Vector3 GetMiddlePoint(Vector3 i_v3Target, Vector3 i_v3Self, float i_fDistance)
	{
		if (Mathf.Abs(i_v3Target.y - i_v3Self.y) > s_fMaxHeightDiff)
		{
			return Vector3.zero;
		}
		Vector3 dir = i_v3Self - i_v3Target;
		dir.y = 0f;
		if (dir.magnitude < 0.001f)
		{
			return Vector3.zero;
		}
		return i_v3Target + dir.normalized * i_fDistance;
	}
}
