using UnityEngine;

//近景相机: the player's orbit camera (FreeCamera) around targetLookAt; it runs while the view mode is Free
public class NearCamera : MonoBehaviour
{
	static NearCamera s_instance;
	//镜头距离: 近 中 远 极远 (TaskConfigure.cameraDistance)
	static float[] s_distances = { 4f, 7f, 10f, 13f };
	//默认俯角
	const float c_fPitch = 20f;
	FreeCamera freeCam = new FreeCamera();
	Transform targetLookAt;
	Transform curTarget;

	void Awake()
	{
		s_instance = this;
	}

	public void SetTargetLookAt(Transform target)
	{
		targetLookAt = target;
		curTarget = target;
		freeCam.Init(transform, target);
	}

	//相机转到主角身后
	public void SetCameraBehide()
	{
		if (curTarget == null)
		{
			return;
		}
		Transform actor = curTarget;
		SmoothFollowTarget follow = curTarget.GetComponent<SmoothFollowTarget>();
		if (follow != null && follow.target != null)
		{
			actor = follow.target;
		}
		freeCam.x = actor.eulerAngles.y;
		freeCam.y = c_fPitch;
		// the angles above are kept; the first drag would otherwise take them from the camera
		freeCam.fs = 1;
		freeCam.Update();
	}

	//level: index of s_distances; the view goes back to targetLookAt
	public static void ResetViewAngle(int level)
	{
		if (s_instance == null || s_instance.targetLookAt == null)
		{
			return;
		}
		s_instance.SetView(s_instance.targetLookAt, level, false);
		s_instance.SetCameraBehide();
	}

	//turns the view to an NPC at the given distance level
	public void LookAtNpc(Transform npc, int level)
	{
		SetView(npc, level, true);
	}

	void SetView(Transform target, int level, bool glide)
	{
		curTarget = target;
		freeCam.curdistance = Mathf.Min(s_distances[Mathf.Clamp(level, 0, s_distances.Length - 1)], freeCam.maxdistance);
		freeCam.SetCameraTarget(target, glide);
	}

	//室内外相机参数: pitch limits and the farthest distance
	public void SetCameraCanShu(float minAng, float maxAng, float maxDistance)
	{
		freeCam.yMinLimit = minAng;
		freeCam.yMaxLimit = maxAng;
		freeCam.maxdistance = maxDistance;
		if (freeCam.curdistance > maxDistance)
		{
			freeCam.curdistance = maxDistance;
		}
	}

	void LateUpdate()
	{
		if (curTarget == null)
		{
			return;
		}
		MainGameCamera mainCam = GetComponent<MainGameCamera>();
		if (mainCam != null && mainCam.GetCameraView() != CameraMode.Free)
		{
			return;
		}
		freeCam.Update();
	}
}
