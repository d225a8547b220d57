using UnityEngine;

//相机看向点: targetLookAt stays on the controlled actor (SmoothFollowTarget copies its position each frame)
public class MoveLookAtTrget : SmoothFollowTarget
{
	public void init()
	{
		target = null;
		Actor actor = Main.actorMgr.GetCurControlActor();
		if (actor != null && actor.GetObject() != null)
		{
			target = actor.GetObject().transform;
			transform.position = new Vector3(target.position.x, target.position.y + height, target.position.z);
		}
		// nothing to follow (a menu level): SmoothFollowTarget would need a target each frame
		enabled = target != null;
	}
}
