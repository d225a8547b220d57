using UnityEngine;

public class ShipControlCamera : MonoBehaviour {
	public Transform target;

	public float distance = 13.5f;

	public float height = 3f;

	public float heightDamping = 2f;

	public float rotationDamping;

	public Vector3 rotationMove = Vector3.zero;

	public bool isRotation = false;

	private float rotationY;

	public float CameraPos;

	public bool isAutoArrLengthMove = false;

	public bool isMoveToCamera = false;

	public Transform lookTarget;

	private Transform CurCube = null;

	private float MouseWheelSensitivity = 7f;

	/// <summary>
	/// Each frame snaps the camera onto the anchor's position without smoothing; rotation is not
	/// followed here, so it stays as copied when the anchor was assigned.
	/// </summary>
	void Update() {
		if (CurCube == null) return;
		transform.position = CurCube.position;
	}

	/// <summary>
	/// Passing null stops the per-frame following and leaves the camera where it last was.
	/// </summary>
	public void SetCamareNewPos(Transform camCube) {
		CurCube = camCube;
		if (CurCube != null)
			transform.eulerAngles = CurCube.eulerAngles;
	}
}
