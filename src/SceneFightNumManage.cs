/*
 * Spawns OneHUDClass floating texts from a template, each parented here with position, scale and
 * rotation reset, and keeps them in a list so they can all be ended or hidden together. Nothing is
 * spawned while the game state is UI or Talking.
 */
using UnityEngine;
using System.Collections;

public class SceneFightNumManage : MonoBehaviour
{
	public GameObject cloneXueTiaoObj ;
	public float tweenTime = 1f ;
	public float moveSpace = 300f ;
	
	private ArrayList arr = new ArrayList() ;
	
	public void MakeClonNum(GameObject obj,SceneEffectType effectType ,int num , bool NPC)
	{
		if(Main.stateMgr.getCurrState() == GameStateManager.GameState.UI || Main.stateMgr.getCurrState() == GameStateManager.GameState.Talking){//UI状态不出飘浮数字
			return ;
		}
		
		GameObject newGameObj = (GameObject)GameObject.Instantiate(this.cloneXueTiaoObj) ;
		
		newGameObj.transform.parent = this.transform ;
		
		newGameObj.transform.localPosition = Vector3.zero ;
		
		newGameObj.transform.localScale = Vector3.one ;
		
		newGameObj.transform.eulerAngles = Vector3.zero;
		OneHUDClass mySprite = newGameObj.GetComponent<OneHUDClass>() ;
		mySprite.PlayTween(this ,obj , effectType ,num ,NPC) ;
		arr.Add(mySprite) ;
	}
	
	public void ClearAllClonNum()
	{
		// Destroyed entries compare equal to null under Unity's object equality, so texts that
		// already finished are skipped before the list is emptied.
		foreach(OneHUDClass num in arr){
			if(num != null){
				num.AlphaTweenOver() ;
			}
		}
		this.arr.Clear() ;
	}

	public void SetTextVisible(bool state)
	{	
		foreach(OneHUDClass num in arr){
			if(num != null){
				num.SetMsgVisible(state) ;
			}
		}
	}
}
