/*
 * Sets up the ground bag's pick-up: within click distance it opens the window at once, otherwise
 * it walks the controlled actor over and opens it when the actor gets within reach.
 */
using UnityEngine;

// 掉落物品: the object of a DropBag on the ground; a click or R near it opens the pick-up window
public class DropItem : MonoBehaviour
{
	public DropBag dropBag;
	// walking up to it; given up when the walk stops short
	private bool bPickAfterMove = false;
	private float fLastDistance;
	private float fLastCloserTime;

	public void LeftClicked()
	{
		Actor player = Main.actorMgr.GetCurControlActor();
		if (player == null)
		{
			return;
		}
		float distance = Vector3.Distance(transform.position, player.moveCtrl.GetPosition());
		if (distance > InputController.s_fClickDistance)
		{
			Vector3 closePoint = player.ai.moveAI.GetMiddlePoint(transform.position, player.moveCtrl.GetPosition(),
																InputController.s_fClickMoveToDistance);
			// A zero point is taken as no point found, so the actor walks to the bag itself.
			if (closePoint == Vector3.zero)
			{
				closePoint = transform.position;
			}
			player.moveCtrl.MoveTo(closePoint, ActorMoveType.None);
			bPickAfterMove = true;
			fLastDistance = distance;
			fLastCloserTime = Time.time;
			return;
		}
		bPickAfterMove = false;
		FightUIInterface.PickUpItem(dropBag);
	}

	void Update()
	{
		if (bPickAfterMove == false)
		{
			return;
		}
		Actor player = Main.actorMgr.GetCurControlActor();
		// Losing the controlled actor or leaving the Normal game state cancels the pending
		// pick-up.
		if (player == null || Main.stateMgr.getCurrState() != GameStateManager.GameState.Normal)
		{
			bPickAfterMove = false;
			return;
		}
		float distance = Vector3.Distance(transform.position, player.moveCtrl.GetPosition());
		if (distance <= InputController.s_fClickDistance)
		{
			// Re-entering LeftClicked here clears the flag and opens the window.
			LeftClicked();
		}
		else if (distance < fLastDistance)
		{
			fLastDistance = distance;
			fLastCloserTime = Time.time;
		}
		else if (Time.time - fLastCloserTime > 0.5f)
		{
			bPickAfterMove = false;
		}
	}
}
