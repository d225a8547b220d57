using UnityEngine;
using System.Collections;

/// <summary>
/// 动作控制: plays clips on the actor's Animation (the model's one once it is loaded) and hangs
/// effects on it. Play answers the clip length, 0 when nothing is played.
/// </summary>
public class AnimationController
{
	//NPC ids that idle with "zhanli" instead of "daiji"
	public static int[] s_arrZhanLiID = { 10500 };

	Actor actor = null;

	public AnimationController(Actor i_actor)
	{
		actor = i_actor;
	}

	// Plays once; "none" or "" plays nothing.
	public float Play(string i_strClip)
	{
		return PlayAni(i_strClip, false);
	}

	public float PlayAni(string i_strClip, bool i_bLoop)
	{
		Animation ani = _GetAnimation();
		if (ani == null || i_strClip == null || i_strClip == string.Empty || i_strClip == "none")
		{
			return 0f;
		}
		AnimationState state = ani[i_strClip];
		state.wrapMode = i_bLoop ? WrapMode.Loop : WrapMode.Once;
		ani.CrossFade(i_strClip);
		return state.length;
	}

	// Idle: on guard while fighting.
	public void Stand()
	{
		if (actor.stateCtrl != null && actor.stateCtrl.IsInFight())
		{
			PlayAni(AnimationInfo.jingjie, true);
		}
		else
		{
			PlayAni(System.Array.IndexOf(s_arrZhanLiID, actor.GetID()) >= 0 ? AnimationInfo.zhanli : AnimationInfo.daiji, true);
		}
	}

	public void Move(bool i_bRun)
	{
		PlayAni(i_bRun ? AnimationInfo.jixing : AnimationInfo.xingzou, true);
	}

	// Instantiates the effect at the site; the list holds the new objects (empty when the effect is not loaded).
	public ArrayList AddEffect(string i_strEffect, ParticleSite i_eSite)
	{
		ArrayList arr = new ArrayList();
		Transform site = _GetSite(i_eSite);
		if (site == null || Main.assetMgr == null)
		{
			return arr;
		}
		GameObject prefab = Main.assetMgr.queryConstAsset(i_strEffect, ABdataType.Effect) as GameObject;
		if (prefab == null)
		{
			return arr;
		}
		GameObject effect = (GameObject)Object.Instantiate(prefab);
		effect.transform.parent = site;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localRotation = Quaternion.identity;
		arr.Add(effect);
		return arr;
	}

	Animation _GetAnimation()
	{
		GameObject obj = actor.GetObject();
		if (obj == null)
		{
			return null;
		}
		Animation[] arr = obj.GetComponentsInChildren<Animation>(true);
		return arr.Length > 0 ? arr[arr.Length - 1] : null;
	}

	Transform _GetSite(ParticleSite i_eSite)
	{
		GameObject obj = actor.GetObject();
		if (obj == null)
		{
			return null;
		}
		if (i_eSite == ParticleSite.Body)
		{
			foreach (Transform tf in obj.GetComponentsInChildren<Transform>(true))
			{
				if (tf.name == "Bip01" || tf.name == "Bip001")
				{
					return tf;
				}
			}
		}
		return obj.transform;
	}
}
