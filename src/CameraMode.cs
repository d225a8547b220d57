//相机模式: None while a task's camera animation drives the camera, Free for the player's orbit camera
public enum CameraMode
{
	None,
	Free
}
