using UnityEngine;

/// <summary>
/// 状态控制: the actor's state and what it may do in it. An actor is in a fight from a hit or
/// an enemy in sight until s_fLeaveFightTime passes without one; meanwhile it stands on guard.
/// </summary>
public class StateController
{
	public static float s_fLeaveFightTime = 5f;

	Actor actor = null;
	ActorState eState = ActorState.StandBy;
	float fFightEndTime = -1f;

	public StateController(Actor i_actor)
	{
		actor = i_actor;
	}

	public void Update()
	{
		if (eState == ActorState.AlartStand && !IsInFight())
		{
			SetStand();
		}
	}

	public ActorState GetState()
	{
		return eState;
	}

	public void SetState(ActorState i_eState)
	{
		eState = i_eState;
	}

	// Back to standing: on guard while fighting.
	public void SetStand()
	{
		if (eState == ActorState.Dead)
		{
			return;
		}
		ActorState eOld = eState;
		eState = IsInFight() ? ActorState.AlartStand : ActorState.StandBy;
		if (eOld != eState)
		{
			actor.aniCtrl.Stand();
		}
	}

	public void EnterFight()
	{
		if (IsDead())
		{
			return;
		}
		fFightEndTime = Time.time + s_fLeaveFightTime;
		if (eState == ActorState.StandBy)
		{
			SetStand();
		}
	}

	public bool IsInFight()
	{
		return !IsDead() && Time.time < fFightEndTime;
	}

	public bool IsDead()
	{
		return eState == ActorState.Dead;
	}

	public bool CanJump()
	{
		return eState == ActorState.StandBy || eState == ActorState.AlartStand || eState == ActorState.Move;
	}

	public bool CanInputMove()
	{
		return !IsDead();
	}

	public bool CanInput()
	{
		return !IsDead();
	}

	public bool CanSwitchSelectedActor()
	{
		return !IsDead();
	}
}
