using UnityEngine;

//镜头间平滑过渡: holds the view mode; the NPC shot turns the view to an NPC and back after a while
public class MainGameCamera : MonoBehaviour
{
	//NPC镜头停留时间
	public float npcShotTime = 3f;
	CameraMode mode = CameraMode.Free;
	float fNpcShotEnd = -1f;

	public void Init()
	{
		mode = CameraMode.Free;
		fNpcShotEnd = -1f;
	}

	public void SetCameraView(CameraMode i_mode)
	{
		mode = i_mode;
	}

	public CameraMode GetCameraView()
	{
		return mode;
	}

	//level: 0 近 1 中 2 远 3 极远
	public void SetNpcCamera(Transform npc, int level)
	{
		if (npc == null)
		{
			return;
		}
		NearCamera nearCam = GetComponent<NearCamera>();
		mode = CameraMode.Free;
		nearCam.LookAtNpc(npc, level);
		fNpcShotEnd = Time.time + npcShotTime;
	}

	void Update()
	{
		if (fNpcShotEnd >= 0f && Time.time >= fNpcShotEnd)
		{
			fNpcShotEnd = -1f;
			NearCamera.ResetViewAngle(1);
		}
	}
}
