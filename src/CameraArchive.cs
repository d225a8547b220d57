using System;

//摄像机存档: the view mode and the near camera's position and rotation as floats (no engine structs in a save)
[Serializable]
public class CameraArchive
{
	public CameraMode mode;
	public float posX;
	public float posY;
	public float posZ;
	public float rotX;
	public float rotY;
	public float rotZ;
	public float rotW;
}
