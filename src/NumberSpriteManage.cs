/*
 * Spawns a floating-number prefab under this object at a given object's local position and hands
 * it the move time, move distance and text.
 */
using UnityEngine;

public class NumberSpriteManage : MonoBehaviour
{
	public float MoveTime = 0.5f ;
	public float MoveSpace = 100f ;
	
	public void MakeClonNum(GameObject obj , int num , bool isMiss)
	{
		GameObject newGameObj = (GameObject)GameObject.Instantiate(Resources.Load("UIResource/Prefabs/FightUIPrefab/NumGridCon")) ;
		
		newGameObj.transform.parent = this.gameObject.transform ;
		
		newGameObj.transform.localPosition = obj.transform.localPosition ;
		newGameObj.transform.localScale = new Vector3(1f,1f,1f) ;
		
		CreateNumberScript mySprite = newGameObj.GetComponent<CreateNumberScript>() ;
		mySprite.TweenDuration = this.MoveTime ;
		
		if(isMiss){
			mySprite.SetCurrentPosition(obj, this.MoveSpace ,string.Empty ,isMiss );
		}else{
			string str = string.Empty ;
			// Negative numbers keep their own minus sign, positives gain "+", and zero gives an
			// empty string. For example, -5 becomes "-5" and 5 becomes "+5".
			if(num < 0){
				str = string.Empty + num ;
			}else if(num > 0){
				str = "+" + num ;
			}
			mySprite.SetCurrentPosition(obj, this.MoveSpace ,str ,isMiss );
		}
	}
}
