// 镜头特效节点类型
public enum CameraEffect
{
	/// <summary>
	/// Values are implicit, 0, 1 and 2 in declaration order; inserting one renumbers those after
	/// it.
	/// </summary>
	DepthOfView,
	CameraMotionBlur,
	MotionBlur,
}
