using UnityEngine;
using Xunit;

// Scene cameras: the orbit camera and its modes, camera shake.
// The rest (scene changes, maps, fishing) is in ScenesJobsTests.cs.
public class ScenesTests : HostTest
{
	[Fact]
	public void CameraShakeStaysInItsRangeAndEndsWhereItStarted()
	{
		GameObject cam = new GameObject("NearCamera");
		cam.transform.position = new Vector3(1, 2, 3);
		HandleShakeCamera shake = cam.AddComponent<HandleShakeCamera>();
		UnityHost.RunFrame();

		shake.StartShakeCamera(0.5f, 0.2f);
		bool moved = false;
		for (int i = 0; i < 10; i++)
		{
			UnityHost.RunFrame();
			Vector3 d = cam.transform.position - new Vector3(1, 2, 3);
			Assert.InRange(Mathf.Max(Mathf.Abs(d.x), Mathf.Max(Mathf.Abs(d.y), Mathf.Abs(d.z))), 0f, 0.2001f);
			moved |= d != Vector3.zero;
		}
		Assert.True(moved);
		Run(0.5f);
		Assert.Equal(new Vector3(1, 2, 3), cam.transform.position);

		// a camera moved by its controller during a shake keeps the new place
		shake.StartLYZ_DoorShake(true);
		UnityHost.RunFrame();
		cam.transform.position = new Vector3(5, 5, 5);
		Run(1f);
		Assert.Equal(new Vector3(5, 5, 5), cam.transform.position);
	}

	static void Near(Vector3 a, Vector3 b, float max) { Assert.InRange(Vector3.Distance(a, b), 0f, max); }

	[Fact]
	public void OrbitCameraFollowsHoldsInTaskModeKeepsIndoorLimitsAndTurnsToAnNpc()
	{
		GameObject hero = new GameObject("Hero");
		hero.transform.position = new Vector3(10, 0, 20);
		GameObject look = new GameObject("targetLookAt");
		look.AddComponent<SmoothFollowTarget>().target = hero.transform;
		GameObject cam = new GameObject("NearCamera");
		MainGameCamera view = cam.AddComponent<MainGameCamera>();
		NearCamera near = cam.AddComponent<NearCamera>();
		UnityHost.RunFrame();
		view.Init();
		near.SetTargetLookAt(look.transform);
		near.SetCameraBehide();
		Run(0.5f);
		// behind the hero, who faces +z, looking at him
		Assert.True(cam.transform.position.z < 20f);
		Near(cam.transform.position, new Vector3(10, 2.4f, 20), 10.01f);
		Assert.InRange(Vector3.Angle(cam.transform.forward, new Vector3(10, 2.4f, 20) - cam.transform.position), 0f, 1f);
		// a right drag turns it round the hero
		float yaw = cam.transform.eulerAngles.y;
		UnityHost.SetMouseButton(1, true);
		UnityHost.SetAxis("Mouse X", 1f);
		Run(0.5f);
		UnityHost.SetMouseButton(1, false);
		Assert.NotEqual(yaw, cam.transform.eulerAngles.y, 1);

		// a task shot: the player's camera holds until Free comes back
		view.SetCameraView(CameraMode.None);
		Vector3 before = cam.transform.position;
		hero.transform.position = new Vector3(30, 0, 20);
		Run(0.3f);
		Assert.Equal(before, cam.transform.position);
		view.SetCameraView(CameraMode.Free);
		Run(1f);
		Near(cam.transform.position, new Vector3(30, 2.4f, 20), 10.01f);
		// indoors it comes closer
		near.SetCameraCanShu(0, 80, 4);
		Run(3f);
		Near(cam.transform.position, new Vector3(30, 2.4f, 20), 4.2f);

		// the NPC shot looks at the NPC, then the view goes back to the hero
		GameObject npc = new GameObject("Boss");
		npc.transform.position = new Vector3(0, 0, 50);
		view.SetNpcCamera(npc.transform, 0);
		Run(1f);
		Assert.InRange(Vector3.Angle(cam.transform.forward, new Vector3(0, 1.4f, 50) - cam.transform.position), 0f, 1f);
		Run(4f);
		Near(cam.transform.position, new Vector3(30, 2.4f, 20), 10.01f);
	}
}
