using UnityEngine;

/// <summary>
/// 角色AI for actors the player does not control: follow the hero when told to, and for enemies
/// with an AI row, join the fight when the hero comes in sight and chase him within the chase range.
/// </summary>
public class ActorAI
{
	public static float s_fFollowDistance = 3f;
	//how close a chasing enemy comes
	public static float s_fChaseStopDistance = 1.5f;

	public MoveAI moveAI = new MoveAI();

	Actor actor = null;
	AIInfo aiInfo = null;
	bool bFollowMajor = false;
	bool bChasing = false;

	public ActorAI(Actor i_actor)
	{
		actor = i_actor;
		aiInfo = Main.dataMgr.aiData.GetAIInfo(actor.GetID());
	}

	public void FollowMajor()
	{
		bFollowMajor = true;
	}

	public void CancelFollowMajor()
	{
		bFollowMajor = false;
		actor.moveCtrl.StopMoving();
	}

	public void Update()
	{
		Actor major = Main.actorMgr.GetCurControlActor();
		if (major == null || major == actor || actor.stateCtrl.IsDead() || major.GetObject() == null)
		{
			return;
		}
		float fDistance = actor.moveCtrl.GetDistance(major);
		if (bFollowMajor)
		{
			if (fDistance > s_fFollowDistance && actor.moveCtrl.IsOnTarget())
			{
				_MoveNear(major, s_fFollowDistance - 1f);
			}
			return;
		}
		if (aiInfo == null || !actor.attrCtrl.IsEnemy(major) || major.stateCtrl.IsDead())
		{
			_StopChase();
			return;
		}
		if (fDistance <= aiInfo.fViewRange || (actor.stateCtrl.IsInFight() && fDistance <= aiInfo.fChaseRange))
		{
			actor.stateCtrl.EnterFight();
			major.stateCtrl.EnterFight();
			if (fDistance > s_fChaseStopDistance + 0.5f)
			{
				if (actor.moveCtrl.IsOnTarget())
				{
					bChasing = true;
					_MoveNear(major, s_fChaseStopDistance);
				}
			}
			else
			{
				// in reach: faces the hero (the blow itself is the combat code's)
				_StopChase();
				actor.moveCtrl.LookRotate(major.moveCtrl.GetPosition() - actor.moveCtrl.GetPosition(), true);
			}
		}
		else
		{
			_StopChase();
		}
	}

	void _MoveNear(Actor i_target, float i_fDistance)
	{
		Vector3 v3 = moveAI.GetMiddlePoint(i_target.moveCtrl.GetPosition(), actor.moveCtrl.GetPosition(), i_fDistance);
		if (v3 == Vector3.zero)
		{
			v3 = i_target.moveCtrl.GetPosition();
		}
		actor.moveCtrl.MoveTo(v3, ActorMoveType.Run);
	}

	void _StopChase()
	{
		if (bChasing)
		{
			bChasing = false;
			actor.moveCtrl.StopMoving();
		}
	}
}
