/*
 * Shows one floating combat number or miss marker above a target, then removes it. Awake gathers
 * child sprites named OneNum0, OneNum1 and so on, and routes both tweens' per-frame callbacks to
 * this object. SetCurrentPosition places the number, picks the sprites and calls PlayTween to make
 * it rise. EffectFinish then fades it, and AlphaEffectEnd destroys it together with its anchor.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateNumberScript : MonoBehaviour 
{
	public Vector3 GameObjPos;
	public TweenPosition MyPosTween;
	public TweenAlpha MyAlphaTween;
	public float TweenDuration = 1.0f;
	bool isEffectEnd;
	bool isPlayAlpha;
	Camera worldCamera;
	Camera guiCamera;
	int ShowCurrentNum;
	GameObject anchorObj;
	bool isShowMiss;
	
	/// <summary>
	/// Keys are "sp0", "sp1" and so on. ShowHideSprite and SetCurrentPosition count keys up from
	/// sp0, so the OneNum names must run from 0 without gaps.
	/// </summary>
	Dictionary<string,UISprite> DicSp = new Dictionary<string, UISprite>();
	/// <summary>
	/// In both lists, index 0 to 9 is the sprite for that digit, and the last entry, index 10, is
	/// the sign sprite placed in sp0.
	/// </summary>
	string[] SpAddImgList = new string[]{"zd_69","zd_70","zd_71","zd_72","zd_73","zd_74","zd_75","zd_76","zd_77","zd_78","zd_89"};
	string[] SpCutImgList = new string[]{"zd_79","zd_80","zd_81","zd_82","zd_83","zd_84","zd_85","zd_86","zd_87","zd_88","zd_90"};
	
	void Awake()
	{
		MyAlphaTween.EnterFrameObject = this.gameObject;
		MyAlphaTween.EnterFrameFunction = "EnterFrame";
		
		MyPosTween.EnterFrameObject = this.gameObject;
		MyPosTween.EnterFrameFun = "PosEnterFrame";
		
		UISprite[] spriteObjs = this.gameObject.GetComponentsInChildren<UISprite>();
		for(int i = 0 , max = spriteObjs.Length ; i < max; i ++)
		{
			UISprite spObj = spriteObjs[i];
			// Only numbers below the child sprite count are tried, so a OneNum child with an index
			// at or above that count is never mapped.
			for(int j = 0 ; j < max ; j ++)
			{
				if(spObj.name=="OneNum"+j)
				{					
					DicSp["sp"+j] = spObj;
					break;
				}
			}
		}
		ShowHideSprite(0);
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Turns the forward axis to point from the camera toward the number while it rises. EnterFrame
	/// instead copies the camera's angles during the fade.
	/// </summary>
	void PosEnterFrame()
	{
		if(worldCamera!=null)
		{
			Vector3 directionA = this.gameObject.transform.position - worldCamera.transform.position;
			
			Quaternion myRotation = Quaternion.LookRotation(directionA);
			
			this.gameObject.transform.rotation = myRotation;
		}
	}
	
	void EnterFrame()
	{
		if(isPlayAlpha)
		{
			// Copies the first child sprite's alpha to every other child, so one faded value
			// spreads to all digits.
			UISprite[] spriteObjs = this.gameObject.GetComponentsInChildren<UISprite>();
			foreach (var item in spriteObjs) 
			{
				item.alpha = spriteObjs[0].alpha;
			}
		}
		
		if(worldCamera!=null)
		{
			this.gameObject.transform.eulerAngles = worldCamera.transform.eulerAngles;
		}
	}
	
	public void SetCurrentPosition(GameObject gameObj,float movePos,string ShowNum,bool miss)
	{
		worldCamera = GameObject.Find("NearCamera").camera;

		anchorObj = (GameObject)GameObject.Instantiate(Resources.Load("UIResource/Prefabs/FightUIPrefab/NumSphere"));
		anchorObj.transform.parent = gameObj.transform;
		anchorObj.layer = gameObj.layer;
		// The anchor sits 2 units above the target and, as its child, moves with it.
		anchorObj.transform.position = gameObj.transform.position+new Vector3(0,2,0);
		
		
		Vector3 directionA = worldCamera.transform.position - anchorObj.transform.position;
		// Zeroing y turns the anchor toward the camera only around the vertical axis.
		directionA.y = 0;
		Quaternion myRotation = Quaternion.LookRotation(directionA);
		anchorObj.transform.rotation = myRotation;
		
		if(!miss)
		{
			// Subtracting rotation*(-0.4,0,0) moves a number 0.4 units along the anchor's own x
			// axis. A miss stays centred.
			anchorObj.transform.position -= anchorObj.transform.rotation*new Vector3(-0.4f,0,0);
		}
		
		guiCamera = worldCamera;
				
		// Both cameras are the same here, so the viewport round trip puts this object at the
		// anchor's world position.
		Vector3 uiCameraVector3 =  worldCamera.WorldToViewportPoint ( anchorObj.transform.position);
		uiCameraVector3 = guiCamera.ViewportToWorldPoint(uiCameraVector3);
		this.gameObject.transform.position = uiCameraVector3;
		
		Vector3 direction = this.gameObject.transform.position - worldCamera.transform.position;
		
		Quaternion rotation = Quaternion.LookRotation(direction);
		
		this.gameObject.transform.rotation = rotation;
		
		// This local position is the start point of the rise in PlayTween.
		GameObjPos = this.gameObject.transform.localPosition;

		isShowMiss = miss;
		if(miss)
		{
			ShowHideSprite(1);
			DicSp["sp0"].spriteName = "miss";
		}
		else
		{
			// ShowNum must be non-empty and no longer than the sprite count. For "-125", sp0 gets
			// SpCutImgList[10], and sp1, sp2 and sp3 get entries 1, 2 and 5; 4 sprites are shown.
			// If the first character is neither sign, no name changes, but the digits are still
			// parsed.
			ShowCurrentNum = ShowNum.Length;
			
			int firstIndex = 0;
			if(ShowNum[0].ToString()=="-")
			{
				firstIndex = SpCutImgList.Length-1;
				DicSp["sp0"].spriteName = SpCutImgList[firstIndex];
			}
			else if(ShowNum[0].ToString()=="+")
			{
				firstIndex = SpAddImgList.Length-1;
				DicSp["sp0"].spriteName = SpAddImgList[firstIndex];
			}
			for (int i = 0 ; i < ShowNum.Length-1; i ++)
			{
				int digit = int.Parse(ShowNum[i+1].ToString());
				
				if(ShowNum[0].ToString()=="-")
				{
					DicSp["sp"+(i+1)].spriteName = SpCutImgList[digit];
				}
				else if(ShowNum[0].ToString()=="+")
				{
					DicSp["sp"+(i+1)].spriteName = SpAddImgList[digit];
				}
			}
			
			ShowHideSprite(ShowCurrentNum);
		}
		
		
		PlayTween(movePos);
	}
	
	void ShowHideSprite(int index)
	{
		for (int i = 0 ; i < DicSp.Count ; i ++)
		{
			if(i>=index)
			{
				DicSp["sp"+i].enabled = false;
			}
			else
			{
				DicSp["sp"+i].enabled = true;
			}
		}
	}
	
	void PlayTween(float space)
	{
		isEffectEnd = true;	

		MyPosTween.duration = TweenDuration;
		
		// A miss is scaled 10 by 4, a number 4 by 4.
		this.gameObject.transform.localScale = isShowMiss ? new Vector3(10,4,1) :new Vector3(4,4,1) ;
		
		
		MyPosTween.from = new Vector3(GameObjPos.x,GameObjPos.y,GameObjPos.z);
		// The rise is along local y by space; a negative space moves it down.
		MyPosTween.to = new Vector3(GameObjPos.x,GameObjPos.y+space,GameObjPos.z);
		
		MyPosTween.Play(true);
		MyPosTween.Reset();
	}
	

	public void EffectFinish()
	{
		// isEffectEnd stays false until PlayTween runs, so earlier calls do nothing.
		if(!isEffectEnd)return;

		MyAlphaTween.duration = TweenDuration;
		
		MyAlphaTween.from = 1.0f;
		MyAlphaTween.to = 0.0f;

		MyAlphaTween.Play(true);
		MyAlphaTween.Reset();

		isPlayAlpha = true;

	}
	
	public void AlphaEffectEnd()
	{
		if(!isEffectEnd)return;
		
		GameObject.Destroy(anchorObj);
		GameObject.Destroy(this.gameObject);		
	}
}
