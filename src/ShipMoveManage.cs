using UnityEngine;

//船移动: the boat ride. The screen fades in on the boat, the camera rides on the boat's camera anchor
//("CameraPos"), the boat sails ahead for moveTime seconds, then the task goes on and the boat goes away.
public class ShipMoveManage : MonoBehaviour
{
	public float moveSpeed = 2f;
	public float moveTime = 15f;
	ShipControlCamera shipCamera;
	bool bLock = false;
	bool bEnd = false;
	float fEndTime;

	void Start()
	{
		fEndTime = Time.time + moveTime;
		Main.cameraMgr.SetCameraV(CameraMode.None);
		GameObject cam = Main.cameraMgr.GetMainCamera().gameObject;
		shipCamera = cam.GetComponent<ShipControlCamera>();
		if (shipCamera == null)
		{
			shipCamera = cam.AddComponent<ShipControlCamera>();
		}
		shipCamera.SetCamareNewPos(transform.FindChild("CameraPos"));
		FightUIInterface.AddCameraFadeInOrOut().FadeIn();
	}

	void Update()
	{
		if (bEnd)
		{
			return;
		}
		transform.position += transform.forward * moveSpeed * Time.deltaTime;
		if (bLock)
		{
			shipCamera.transform.LookAt(transform);
		}
		if (Time.time >= fEndTime)
		{
			bEnd = true;
			Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
			FightUIInterface.DelShip();
			FightUIInterface.ClearShipTask();
		}
	}

	//船相机改为追踪: the camera keeps looking at the boat
	public void SetCameraLockTarget()
	{
		bLock = true;
		shipCamera.lookTarget = transform;
	}

	//the camera back to the player's control
	public void ResetData()
	{
		bEnd = true;
		shipCamera.SetCamareNewPos(null);
		shipCamera.lookTarget = null;
		bLock = false;
		FightUIInterface.ClearCameraFadeInOut();
		Main.cameraMgr.SetCameraV(CameraMode.Free);
	}
}
