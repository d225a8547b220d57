/*
 * Makes the player's main actor jump forward along world Z under gravity. It switches from the
 * take-off animation to the mid-air one as the actor slows, and stops once the actor falls fast
 * enough. Repeat jumps start from the position recorded on the first one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShaoLinSiTiaoYa : MonoBehaviour
{
	Actor playActor;
	private Transform trans;
	private bool move;
	private bool haveDown;
	public float speedZ = 5;
	public float speedY = 5.5f;
	private float gravity = 9.8f;
	private Vector3 Ypos= Vector3.zero;
	public float YspeedY = 5.5f;
	public float Ygravity = 9.8f;
	
	/// <summary>
	/// 开始跳
	/// </summary>
	/// <param name="taskid">当前任务ID</param>
	public void StarJump(string taskid)
	{
		playActor = Main.actorMgr.GetMajor();
		if(trans == null)
		{
			trans = playActor.moveCtrl.GetTransform();		
			Ypos =  trans.position;
		}else{
			
			// Later jumps return to the first start point and restore speed and gravity from the Y
			// fields.
			trans.position = Ypos;
			speedY = YspeedY;		
			gravity = Ygravity;
			haveDown = false;
		}
		
		
		move = true;
		playActor.aniCtrl.Play(AnimationInfo.tiaoqi);
		// A jump still moving is replaced, so only one moves the actor.
		StopAllCoroutines();
		StartCoroutine(UpdateMove());
	}
	private IEnumerator UpdateMove()
	{
		while(move)
		{
			
				speedY -= Time.deltaTime * gravity;					
				// With 5.5 and 9.8 this happens about 0.31 s in; the loop ends when speed passes
				// -30, about 3.6 s after take-off.
				if(speedY <= 2.5f && !haveDown)
				{
					haveDown = true;
					playActor.aniCtrl.Play(AnimationInfo.tiaozhong);
				}
				trans.Translate(0, speedY * Time.deltaTime, speedZ * Time.deltaTime , Space.World);
			if(speedY < -30)
			{
				move = false;
			}
			yield return 0;
		}
	}
}
