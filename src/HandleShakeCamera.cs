using UnityEngine;

//相机抖动: a timed random jitter of the camera; the named shakes are the presets of scene events
public class HandleShakeCamera : MonoBehaviour
{
	float fShakeEnd;
	float fRange;
	bool bShaken = false;
	Vector3 basePos;
	Vector3 shakenPos;

	public void StartShakeCamera(float time, float range)
	{
		fShakeEnd = Time.time + time;
		fRange = range;
	}

	//翠烟门
	public void CymStartShake()
	{
		StartShakeCamera(1.5f, 0.3f);
	}

	//熔金总部
	public void StartCommonShake1()
	{
		StartShakeCamera(0.5f, 0.1f);
	}

	public void StartCommonShake2()
	{
		StartShakeCamera(1f, 0.2f);
	}

	//无限池 地震
	public void StartWXCShake()
	{
		StartShakeCamera(2f, 0.25f);
	}

	public void StartWXCQShake()
	{
		StartShakeCamera(0.6f, 0.1f);
	}

	//落英镇 开门(true)/关门(false)
	public void StartLYZ_DoorShake(bool st)
	{
		if (st)
		{
			StartShakeCamera(0.8f, 0.15f);
		}
		else
		{
			StartShakeCamera(0.4f, 0.08f);
		}
	}

	void LateUpdate()
	{
		// the last offset is taken back unless the camera was moved since
		if (bShaken && transform.position == shakenPos)
		{
			transform.position = basePos;
		}
		bShaken = false;
		if (Time.time < fShakeEnd)
		{
			basePos = transform.position;
			transform.position = basePos + new Vector3(Random.Range(-fRange, fRange), Random.Range(-fRange, fRange), Random.Range(-fRange, fRange));
			shakenPos = transform.position;
			bShaken = true;
		}
	}
}
