/*
 * Shows a number as flickering random digit sprites that settle on the real digits. Setting
 * SetRandomNumber enables one sprite per digit and plays the scale tween. While that is playing,
 * RandomSprite gives each enabled sprite a random name from "num0" to "num9". EndRandomSprite
 * stops this and writes the real digits.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyTweenRandomSprite : MonoBehaviour 
{
	int _SetRandomNumber;
	public GameObject GridList;
	public TweenScale MyTween;
	public float TweenDuration = 1.0f;
	
	bool isPlaying;
	
	Dictionary<string,UISprite> DicSprites = new Dictionary<string, UISprite>();
	void Awake()
	{
		UISprite[] spObjs = GridList.GetComponentsInChildren<UISprite>();
		for (int i = 0; i < spObjs.Length; i++)
		{
			UISprite spObj = spObjs[i];
			DicSprites.Add("sp"+i,spObj);
		}
		HideSprite(0);
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void RandomSprite()
	{
		// 开始实现图集改变。
		if(isPlaying==false)return;
		
		for (int i = 0; i < DicSprites.Count; i++)
		{
			UISprite spObj = DicSprites["sp"+i];
			if(spObj.enabled)
				spObj.spriteName = "num" + Random.Range(0,10);
		}
	}
	
	public void EndRandomSprite()
	{
		isPlaying = false;
		
		// A zero or negative value leaves the random digits in place.
		if(SetRandomNumber<=0)return;
		
		string num = SetRandomNumber + string.Empty; // 数值
		HideSprite(num.Length);
		
		for (int i = 0; i < DicSprites.Count; i++)
		{
			UISprite spObj = DicSprites["sp"+i];
			// For 407, sp0, sp1 and sp2 get "num4", "num0" and "num7".
			if(spObj.enabled)
				spObj.spriteName = "num" + num[i];
		}
	}
	
	public int SetRandomNumber
	{
		get
		{
			return _SetRandomNumber;
		}
		set
		{
			string num = value + string.Empty; // 数值
			HideSprite(num.Length);
			// There is no equality check, so setting the same value replays the tween.
			_SetRandomNumber = value;
			MyTween.duration = TweenDuration;
			
			isPlaying = true;
			MyTween.Play(true);
			MyTween.Reset();
		}
	}
	
	private void HideSprite(int index)
	{
		for (int i = 0; i < DicSprites.Count; i++)
		{
			UISprite spObj = DicSprites["sp"+i];
			if(i>=index)
			{
				spObj.enabled = false;
			}
			else
			{
				spObj.enabled = true;
			}
		}
	}
}
