/*
 * Update must run every frame; it picks one horizontal motion, adds the jump's vertical part,
 * moves the object, then steps any smooth turn and brings the actor state in line. The flags
 * bInputMove, bMoveTo, bRotating and bJumping are the shared state that the public calls set and
 * Update clears. Arrival and the end of a turn read the stored click target, clear it, and only
 * then call LeftClicked or mouseDown. A handler can therefore store a new target without it being
 * wiped.
 */
using UnityEngine;

/// <summary>
/// 移动控制: moves the actor's object through its CharacterController by key input, to a point, by
/// jumping, and turns it. A click that needed a walk or a turn first is run again when that ends.
/// </summary>
public class MoveController
{
	/// <summary>
	/// Units per second; _GetSpeed returns it for every Walk move, whatever the actor's attributes.
	/// </summary>
	public static float s_fWalkSpeed = 2f;
	//run speed when the actor has no ZuiDaYiDongSuDu
	public static float s_fRunSpeed = 5f;
	//degrees per second
	public static float s_fRotateSpeed = 540f;
	/// <summary>
	/// Initial upward speed; with s_fGravity 20 it reaches zero after 0.3 s, about 0.9 units above
	/// the takeoff height.
	/// </summary>
	public static float s_fJumpSpeed = 6f;
	public static float s_fGravity = 20f;

	Actor actor = null;
	//walk or run, switched by the player
	ActorMoveType eMoveType = ActorMoveType.Run;
	/// <summary>
	/// Walk or run for the current MoveTo; it is copied from eMoveType when MoveTo gets None, and
	/// kept until the next MoveTo.
	/// </summary>
	ActorMoveType eCurMoveType = ActorMoveType.Run;

	/// <summary>
	/// InputControl leaves bMoveTo as it is; when both flags are set, Update follows the keys.
	/// </summary>
	bool bInputMove = false;
	Vector3 v3InputDir = Vector3.zero;
	bool bMoveTo = false;
	Vector3 v3Target = Vector3.zero;
	bool bRotating = false;
	Quaternion qTarget = Quaternion.identity;
	bool bJumping = false;
	/// <summary>
	/// Current vertical speed, lowered by gravity each frame; fJumpBaseY is the takeoff height and
	/// the landing height.
	/// </summary>
	float fJumpSpeed = 0f;
	float fJumpBaseY = 0f;

	/// <summary>
	/// The first two are replayed on arrival and the setters keep only one of them; the third is
	/// replayed when a smooth turn ends.
	/// </summary>
	Actor leftClickActorAfterMove = null;
	HandleTreasureBox leftClickBoxAfterMove = null;
	Actor leftClickActorAfterRotate = null;

	public MoveController(Actor i_actor)
	{
		actor = i_actor;
	}

	public Transform GetTransform()
	{
		GameObject obj = actor.GetObject();
		return obj != null ? obj.transform : null;
	}

	public Vector3 GetPosition()
	{
		Transform tf = GetTransform();
		return tf != null ? tf.position : Vector3.zero;
	}

	public float GetDistance(Actor i_actor)
	{
		return Vector3.Distance(GetPosition(), i_actor.moveCtrl.GetPosition());
	}

	// Degrees between the facing and the way to the actor (on the ground plane when i_bIgnoreY).
	public float GetActorAngle(Actor i_actor, bool i_bIgnoreY)
	{
		Transform tf = GetTransform();
		if (tf == null)
		{
			return 0f;
		}
		Vector3 dir = i_actor.moveCtrl.GetPosition() - tf.position;
		Vector3 forward = tf.forward;
		if (i_bIgnoreY)
		{
			dir.y = 0f;
			forward.y = 0f;
		}
		// A target at the same spot gives 0, so it counts as already faced.
		if (dir.magnitude < 0.001f)
		{
			return 0f;
		}
		return Vector3.Angle(forward, dir);
	}

	// Key movement in a world direction; ends any walk to a point.
	public void InputControl(Vector3 i_v3Dir)
	{
		i_v3Dir.y = 0f;
		// A near-zero or purely vertical direction is ignored and leaves any current movement
		// running.
		if (i_v3Dir.magnitude < 0.001f)
		{
			return;
		}
		_ClearTarget();
		bRotating = false;
		bInputMove = true;
		v3InputDir = i_v3Dir.normalized;
	}

	// Ends key movement; true when the actor now stands still.
	public bool StopInputControl()
	{
		bInputMove = false;
		// A pending walk, turn or jump means the actor is still busy after the keys stop.
		return !bMoveTo && !bRotating && !bJumping;
	}

	public void Jump()
	{
		// A second jump in the air is ignored, so the base height is taken only at takeoff.
		if (bJumping || GetTransform() == null)
		{
			return;
		}
		bJumping = true;
		fJumpSpeed = s_fJumpSpeed;
		fJumpBaseY = GetPosition().y;
		actor.stateCtrl.SetState(ActorState.Jump);
		actor.aniCtrl.Play(AnimationInfo.tiaoqi);
	}

	public bool IsJumping()
	{
		return bJumping;
	}

	public void SwitchSpeed()
	{
		eMoveType = eMoveType == ActorMoveType.Run ? ActorMoveType.Walk : ActorMoveType.Run;
		// A running MoveTo keeps its eCurMoveType, so only key movement changes the animation at
		// once.
		if (bInputMove)
		{
			actor.aniCtrl.Move(eMoveType == ActorMoveType.Run);
		}
	}

	public ActorMoveType GetMoveType()
	{
		return eMoveType;
	}

	public void MoveTo(Vector3 i_v3Target)
	{
		MoveTo(i_v3Target, ActorMoveType.None);
	}

	// None keeps the player's walk/run choice.
	public void MoveTo(Vector3 i_v3Target, ActorMoveType i_eMoveType)
	{
		_ClearTarget();
		bInputMove = false;
		bRotating = false;
		bMoveTo = true;
		v3Target = i_v3Target;
		// Example: a MoveTo with None while the player is on Walk moves at s_fWalkSpeed, even if
		// run is switched on during the walk.
		eCurMoveType = i_eMoveType == ActorMoveType.None ? eMoveType : i_eMoveType;
		actor.aniCtrl.Move(eCurMoveType == ActorMoveType.Run);
	}

	public bool IsOnTarget()
	{
		return !bMoveTo;
	}

	public void StopMoving()
	{
		_ClearTarget();
		bInputMove = false;
		bMoveTo = false;
		bRotating = false;
		leftClickActorAfterRotate = null;
		// Only a Move state drops to stand, so a Jump or Dead state set elsewhere is kept.
		if (actor.stateCtrl.GetState() == ActorState.Move)
		{
			actor.stateCtrl.SetStand();
		}
	}

	public void SetPosition(Vector3 i_v3Pos)
	{
		Transform tf = GetTransform();
		if (tf != null)
		{
			tf.position = i_v3Pos;
		}
	}

	public void SetAngle(Vector3 i_v3Euler)
	{
		Transform tf = GetTransform();
		if (tf != null)
		{
			tf.eulerAngles = i_v3Euler;
		}
		// An instant set cancels any pending smooth turn.
		bRotating = false;
	}

	// Turns over time to the given euler angles.
	public void Rotate(Vector3 i_v3Euler)
	{
		qTarget = Quaternion.Euler(i_v3Euler);
		bRotating = GetTransform() != null;
	}

	public bool IsRotating()
	{
		return bRotating;
	}

	public void Look(Vector3 i_v3Dir)
	{
		LookRotate(i_v3Dir, false);
	}

	// Faces the direction on the ground plane, over time when i_bSmooth.
	public void LookRotate(Vector3 i_v3Dir, bool i_bSmooth)
	{
		i_v3Dir.y = 0f;
		Transform tf = GetTransform();
		if (tf == null || i_v3Dir.magnitude < 0.001f)
		{
			return;
		}
		if (i_bSmooth)
		{
			qTarget = Quaternion.LookRotation(i_v3Dir);
			bRotating = true;
		}
		else
		{
			tf.rotation = Quaternion.LookRotation(i_v3Dir);
			bRotating = false;
		}
	}

	public void SetLeftClickActorAfterRotate(Actor i_actor)
	{
		leftClickActorAfterRotate = i_actor;
	}

	public void SetLeftClickTargetAfterMoveTo(Actor i_actor)
	{
		leftClickActorAfterMove = i_actor;
		leftClickBoxAfterMove = null;
	}

	public void SetLeftClickTargetAfterMoveTo(HandleTreasureBox i_box)
	{
		leftClickBoxAfterMove = i_box;
		leftClickActorAfterMove = null;
	}

	public void Update()
	{
		Transform tf = GetTransform();
		if (tf == null)
		{
			return;
		}
		if (actor.stateCtrl.IsDead())
		{
			// a dead actor only comes down from a jump
			bInputMove = false;
			bMoveTo = false;
			bRotating = false;
		}
		float dt = Time.deltaTime;
		Vector3 motion = Vector3.zero;
		bool bArrived = false;
		if (bInputMove)
		{
			// Example: at run speed 5 and a 0.02 s frame, the step is 0.1 units.
			motion = v3InputDir * _GetSpeed(eMoveType) * dt;
			_TurnTo(tf, Quaternion.LookRotation(v3InputDir), dt);
		}
		else if (bMoveTo)
		{
			Vector3 dir = v3Target - tf.position;
			dir.y = 0f;
			float fStep = _GetSpeed(eCurMoveType) * dt;
			// When the rest of the way fits in this frame's step, the actor lands exactly on the
			// target instead of overshooting.
			if (dir.magnitude <= fStep)
			{
				motion = dir;
				bArrived = true;
			}
			else
			{
				motion = dir.normalized * fStep;
				_TurnTo(tf, Quaternion.LookRotation(dir), dt);
			}
		}
		if (bJumping)
		{
			// The step uses the speed from before gravity; once falling, a step below the takeoff
			// height is cut so the jump lands exactly on fJumpBaseY.
			motion.y = fJumpSpeed * dt;
			fJumpSpeed -= s_fGravity * dt;
			if (fJumpSpeed < 0f && tf.position.y + motion.y <= fJumpBaseY)
			{
				motion.y = fJumpBaseY - tf.position.y;
				bJumping = false;
			}
		}
		if (motion != Vector3.zero)
		{
			// An enabled CharacterController moves with collisions; otherwise the position is set
			// directly.
			CharacterController cc = tf.GetComponent<CharacterController>();
			if (cc != null && cc.enabled)
			{
				cc.Move(motion);
			}
			else
			{
				tf.position = tf.position + motion;
			}
		}
		if (bRotating && _TurnTo(tf, qTarget, dt))
		{
			bRotating = false;
			Actor clicked = leftClickActorAfterRotate;
			// Cleared before the callback so the handler can set a new turn target.
			leftClickActorAfterRotate = null;
			if (clicked != null)
			{
				clicked.inputCtrl.LeftClicked();
			}
		}
		_UpdateState();
		if (bArrived)
		{
			// The first _UpdateState still saw bMoveTo set, so a second call is needed to drop
			// Move to stand on arrival.
			bMoveTo = false;
			_UpdateState();
			Actor clicked = leftClickActorAfterMove;
			HandleTreasureBox box = leftClickBoxAfterMove;
			_ClearTarget();
			if (clicked != null)
			{
				clicked.inputCtrl.LeftClicked();
			}
			else if (box != null)
			{
				box.mouseDown();
			}
		}
	}

	void _UpdateState()
	{
		ActorState eState = actor.stateCtrl.GetState();
		// During a jump or death the state is left as it is.
		if (bJumping || eState == ActorState.Dead)
		{
			return;
		}
		if (bInputMove || bMoveTo)
		{
			if (eState != ActorState.Move)
			{
				actor.stateCtrl.SetState(ActorState.Move);
				actor.aniCtrl.Move((bInputMove ? eMoveType : eCurMoveType) == ActorMoveType.Run);
			}
		}
		else if (eState == ActorState.Move || eState == ActorState.Jump)
		{
			actor.stateCtrl.SetStand();
		}
	}

	// One step of the turn; true when facing the goal.
	bool _TurnTo(Transform i_tf, Quaternion i_qGoal, float i_fDeltaTime)
	{
		float fAngle = Quaternion.Angle(i_tf.rotation, i_qGoal);
		float fStep = s_fRotateSpeed * i_fDeltaTime;
		if (fAngle <= fStep)
		{
			i_tf.rotation = i_qGoal;
			return true;
		}
		// A Slerp fraction of step/angle turns exactly fStep degrees; example: 90 degrees left,
		// step 540*0.02=10.8, fraction 0.12.
		i_tf.rotation = Quaternion.Slerp(i_tf.rotation, i_qGoal, fStep / fAngle);
		return false;
	}

	float _GetSpeed(ActorMoveType i_eMoveType)
	{
		if (i_eMoveType == ActorMoveType.Walk)
		{
			return s_fWalkSpeed;
		}
		int nSpeed = actor.attrCtrl.GetAttribute(AttributeType.ZuiDaYiDongSuDu);
		// A ZuiDaYiDongSuDu of 0 or less falls back to s_fRunSpeed.
		return nSpeed > 0 ? nSpeed : s_fRunSpeed;
	}

	/// <summary>
	/// The after-rotate target is not touched here; only StopMoving clears it.
	/// </summary>
	void _ClearTarget()
	{
		leftClickActorAfterMove = null;
		leftClickBoxAfterMove = null;
	}
}
