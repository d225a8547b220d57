using UnityEngine;

/// <summary>
/// 死亡控制: dying at 0 HP and coming back. The manager then takes the actor out of the fight,
/// opens the death window for the hero or gives the party exp for an enemy.
/// </summary>
public class DeathController
{
	Actor actor = null;

	public DeathController(Actor i_actor)
	{
		actor = i_actor;
	}

	public void Dead()
	{
		if (actor.stateCtrl.IsDead())
		{
			return;
		}
		int nHP = actor.attrCtrl.GetAttribute(AttributeType.HP);
		if (nHP > 0)
		{
			// comes back here at 0 HP, unless the actor is invincible
			actor.attrCtrl.ChangeAttribute(AttributeType.HP, -nHP, true);
			return;
		}
		actor.moveCtrl.StopMoving();
		actor.stateCtrl.SetState(ActorState.Dead);
		actor.buffCtrl.ClearTimedBuff();
		actor.aniCtrl.Play(AnimationInfo.siwang);
		Main.actorMgr.OnActorDead(actor);
	}

	// False when not dead; otherwise alive again with full HP and MP.
	public bool ReliveWithFullHP()
	{
		if (!actor.stateCtrl.IsDead())
		{
			return false;
		}
		actor.stateCtrl.SetState(ActorState.StandBy);
		actor.attrCtrl.HPMPToFull();
		actor.aniCtrl.Stand();
		Main.actorMgr.OnActorRelive(actor);
		return true;
	}
}
