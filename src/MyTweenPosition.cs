/*
 * Moves this object vertically so that a chosen child, one per digit, comes into place. Awake
 * records each child's absolute local y in floatList and adds a TweenPosition. Setting
 * CurrentNumverValue then tweens the object's y to the value stored for that digit.
 */
using UnityEngine;

public class MyTweenPosition : MonoBehaviour 
{
	public UITweener.Style style;
	public UITweener.Method method = UITweener.Method.EaseOut;
	
	public Vector3 FromStart = new Vector3(0f, 0f, 0f);
	public Vector3 ToEnd = new Vector3(0f, 0f, 0f);
	
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe[]
	                                                          {
		new Keyframe(0f, 0f, 0f, 1f),
		new Keyframe(1f, 1f, 1f, 0f)
	});
	
	TweenPosition MyTween;
	int _CurrentNumverValue;
	public float TweenDuration = 1.0f;
	
	float[] floatList = new float[10];
	float currentPosY;
	void Awake()
	{
		Transform[] transformChilds = this.gameObject.GetComponentsInChildren<Transform>();
		for(int i = 0 ; i < transformChilds.Length ; i ++)
		{
			Transform childObj = transformChilds[i];
			if(childObj.name == this.transform.name)
			{
				continue;
			}
			float posY = childObj.localPosition.y;
			// Index i-1 assumes this object comes first in the array and has at most ten children.
			// posY*=-1 makes the value positive, so children at 0, -30 and -60 store 0, 30 and 60.
			floatList[i-1] = posY<0 ? posY*=-1 : posY ;
		}
		FromStart = this.gameObject.transform.localPosition ;
		ToEnd = this.gameObject.transform.localPosition ;
		currentPosY = floatList[0];
		
		if(MyTween!=null)return;
		
		MyTween = this.gameObject.AddComponent<TweenPosition>();
		MyTween.method = method;
		MyTween.style = style;
		MyTween.from = FromStart;
		MyTween.to = ToEnd;
		MyTween.animationCurve = animationCurve;
		MyTween.duration = TweenDuration;
		MyTween.Play(true);
		MyTween.Reset();
	}
	
	public int CurrentNumverValue
	{
		get
		{
			return _CurrentNumverValue;
		}
		set
		{
			// Setting the same value does nothing, so a first set of 0 plays no tween. Values
			// outside 0 to 9 throw.
			if(CurrentNumverValue != value)
			{
				_CurrentNumverValue = value;
				currentPosY = floatList[_CurrentNumverValue];
				PlayFrame();
			}
		}
	}
	
	private void PlayFrame()
	{
		FromStart = this.gameObject.transform.localPosition ;
		ToEnd = new Vector3(this.gameObject.transform.localPosition.x,currentPosY,this.gameObject.transform.localPosition.z);
		MyTween.method = method;
		MyTween.style = style;
		MyTween.from = FromStart;
		MyTween.to = ToEnd;
		MyTween.animationCurve = animationCurve;
		MyTween.duration = TweenDuration;
		MyTween.Play(true);
		MyTween.Reset();
	}
}
