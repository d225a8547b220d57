/*
 * Drives a row of digit objects and a bar effect from outside calls. Awake maps GridParent's
 * children named OneNum0 to OneNum9. SetCurrentNumber activates one object per decimal digit and
 * hands each its digit through MyTweenPosition; it also feeds the whole number to the optional
 * MyTweenRandomSprite. The two bar methods pass values on to MyTweenScale.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomTweenManage : MonoBehaviour 
{
	public GameObject GridParent;
	public float EffectDrution = 1.0f;
	public MyTweenScale ScaleEffect;
	public MyTweenRandomSprite RandomSpObj;
	
	Dictionary<string,GameObject> DicObj = new Dictionary<string,GameObject>();
	float saveOldValue;
	
	void Awake()
	{
		if(GridParent==null)
			return;
		Transform[] transObjs = GridParent.GetComponentsInChildren<Transform>();
		foreach (var item in transObjs) 
		{
			for(int i = 0 ; i < 10 ; i ++)
			{
				if(item.name == "OneNum"+i)
				{					
					// Add throws if two children share a OneNum name. Keys must run from obj0
					// without gaps, because later loops count up from obj0.
					DicObj.Add("obj"+i,item.gameObject);
					break;
				}
			}
		}
		HideNumObject(0);
	}
	
	public void ClickChangeValue()
	{
		// Random.Range with ints excludes the top, so values run from 1 to 999998, at most six
		// digits.
		SetCurrentNumber( Random.Range(1,999999));
	}
	
	public void SetXueTiaoLong(float num)
	{
		// 设置血条的值。
		if(ScaleEffect!=null)
		{
			ScaleEffect.TweenDuration = EffectDrution;
			ScaleEffect.isSpUseEffect = true;
			ScaleEffect.isCutSpUseEffect = true;
			ScaleEffect.CurrentUIValue = num;
		}
	}
	
	public void SetCurrentNumber(int num)
	{
		string digits = num + string.Empty; // 数值

		if(RandomSpObj!=null)
		{
			RandomSpObj.TweenDuration = EffectDrution;
			RandomSpObj.SetRandomNumber = num;
		}
		
		// For 305, "305" activates obj0 to obj2, which get 3, 0 and 5. Digits beyond the object
		// count are dropped.
		HideNumObject(digits.Length); // 数值不用隐藏。
		for(int i = 0 ; i < DicObj.Count ; i ++)
		{
			GameObject go = DicObj["obj"+i];
			if(go.activeSelf)
			{
				MyTweenPosition myTweenPos = go.GetComponent<MyTweenPosition>();
				myTweenPos.TweenDuration = EffectDrution;
				myTweenPos.CurrentNumverValue = GameData.ReadInt(digits[i]+string.Empty);
			}
		}
	}
	
	public void SetAllObjUseOneXT(float num)
	{
		// 因为切图所有的数字一样所以我们只用设置血条的就OK了。
		if(ScaleEffect!=null)
		{
			// A rise in value updates immediately without the drain effect; only drops, or the
			// first value, replay the tween. Either way the value is kept for the next call.
			if(saveOldValue!=0 && saveOldValue<num)//血量增加不用做。
			{
				saveOldValue = num;
				ScaleEffect.SetCurrentEffectValue(num);
			}
			else
			{
				saveOldValue = num;
				ScaleEffect.TweenDuration = EffectDrution;
				// Unlike SetXueTiaoLong, both effect flags are cleared here.
				ScaleEffect.isCutSpUseEffect = false;
				ScaleEffect.isSpUseEffect = false;
				ScaleEffect.CurrentUIValue = num;
			}
		}
	}
	
	void HideNumObject(int nStartIndex)
	{
		for(int i = 0 ; i < DicObj.Count ; i ++)
		{
			GameObject go = DicObj["obj"+i];
			if(i>=nStartIndex)
			{
				go.SetActive(false);
			}
			else
			{
				go.SetActive(true);
			}
		}
	}
}
