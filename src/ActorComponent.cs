using UnityEngine;

// 角色组件: on the actor's collider object; leads rays and triggers back to the Actor and runs it each frame
public class ActorComponent : MonoBehaviour
{
	//NPC id of the actor
	public int ID = 0;
	Actor actor = null;

	public void SetActor(Actor i_actor)
	{
		actor = i_actor;
		ID = i_actor.GetID();
	}

	public Actor GetActor()
	{
		return actor;
	}

	void Update()
	{
		if (actor != null)
		{
			actor.Update();
		}
	}
}
