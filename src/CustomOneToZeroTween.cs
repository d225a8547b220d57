/*
 * A UITweener that eases a float from 'from' to 'to' and writes it to an optional sprite's fill
 * amount. On each update it also sends itself to the named method on enterFrameObj.
 */
using UnityEngine;

public class CustomOneToZeroTween : UITweener 
{
	private UISprite uiSpObjs;
	public UISprite uiSpObj
	{
		get
		{
			return uiSpObjs;
		}
		set
		{
			uiSpObjs = value;
		}
	}

	public GameObject enterFrameObj;
	public string enterFrameFun;
	public float from = 1.0f;
	/// <summary>
	/// With both defaults at 1, a tween left unset holds the value at 1.
	/// </summary>
	public float to = 1.0f;

	public SkillUIData itemData;

	private float currTweenNumer;
	public float currTweenNum
	{
		get
		{
			return currTweenNumer;
		}
		set
		{
			currTweenNumer = value;
		}
	}

	protected override void OnUpdate (float factor, bool isFinished)
	{
		currTweenNum = Mathf.Lerp(from,to,factor);

		if (enterFrameObj != null && !string.IsNullOrEmpty(enterFrameFun))
		{
			enterFrameObj.SendMessage(enterFrameFun, this,SendMessageOptions.DontRequireReceiver);
		}
		if(uiSpObj !=null)
		{
			uiSpObj.fillAmount = currTweenNum;
		}
	}
}
