/*
 * Animates this object's x scale with a TweenScale and copies that scale each frame onto an
 * optional slider and up to two fill sprites, producing an animated bar. Awake builds and
 * configures the tween, unless one was already assigned, and routes its per-frame callback to
 * CallEnterFrame and its finish callback to SendEventToChild on this object. Setting
 * CurrentUIValue either tweens the x scale toward the new value or, for an increase after a
 * finished tween, sets the displays straight to it. On finish the reached value is stored in
 * saveUIValue and an optional receiver is sent a message.
 */
using UnityEngine;

public class MyTweenScale : MonoBehaviour
{
	public TweenScale MyTween;
	public UISlider MySlider;		//可为空
	public UISprite MySprite;		//可为空
	public UISprite CutSpObj ;		//可为空
	public UITweener.Style style ;

	public GameObject eventReceiverObj ;
	public string callWhenFinishedFun ;
	public bool isSpUseEffect ;
	public bool isCutSpUseEffect = false ;
	public float saveTweenValue = 0f ;
	public float saveUIValue = 0f ;
	
	#region 可改变的数值
	
	public float TweenDuration = 1f ;
	
	public UITweener.Method method = UITweener.Method.EaseOut ;
	
	public Vector3 FromStart = new Vector3(1f ,1f ,1f ) ;
	
	public Vector3 ToEnd = new Vector3(1f ,1f ,1f ) ;
	
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0 ,0 ,0, 1) , new Keyframe(1 ,1 ,1, 0)) ;
	
	/// <summary>
	/// Target bar value, used as the tween's end x scale. It stays 0.2 until first set.
	/// </summary>
	private float _CurrentUIValue = 0.2f ;
	
	#endregion
	
	void Awake()
	{
		if(MyTween != null) return ;
		
		MyTween = gameObject.AddComponent<TweenScale>() ;
		MyTween.MyUISlider = MySlider ;
		MyTween.MyUISprite = MySprite ;
		MyTween.callEnterFrame = "CallEnterFrame" ;
		MyTween.EnterFrameReceiver = gameObject ;
		MyTween.animationCurve = this.animationCurve ;
		MyTween.eventReceiver = gameObject ;
		MyTween.callWhenFinished = "SendEventToChild" ;
		MyTween.method = this.method ;
		MyTween.style = this.style ;
		
		MyTween.duration = TweenDuration ;
		
		MyTween.from = FromStart ;
		MyTween.to = ToEnd ;
		
		MyTween.Play(true) ;
		
		MyTween.Reset() ;
	}
	
	public float CurrentUIValue{
		get{
			return _CurrentUIValue ;
		}
		set{
			_CurrentUIValue = value ;
			// When saveUIValue is non-zero and the value rises, all displays jump at once:
			// saveUIValue 0.5 and a new value of 0.8 set them to 0.8 with no tween. Decreases, and
			// any set while saveUIValue is still 0, tween instead.
			if(saveUIValue != 0f && saveUIValue < value){
					SetCurrentEffectValue(value) ;
					saveUIValue = value ;
			}else{
				PlayTween() ;
			}
		}
	}
	
	void PlayTween()
	{		
		// The tween starts from the current scale, so a new target set mid-tween continues from
		// where the bar is. Only x changes.
		FromStart = gameObject.transform.localScale ;
		ToEnd = new Vector3(CurrentUIValue ,gameObject.transform.localScale.y ,gameObject.transform.localScale.z) ;
		
		if(MyTween == null) return ;
				
		MyTween.animationCurve = this.animationCurve ;
		
		MyTween.method = this.method ;
		MyTween.style = this.style ;
		
		MyTween.duration = TweenDuration ;
		
		MyTween.from = FromStart ;
		MyTween.to = ToEnd ;
		
		MyTween.Play(true) ;
		
		MyTween.Reset() ;
	}
	
	void CallEnterFrame()
	{
		if(MySlider != null){
			MySlider.sliderValue = gameObject.transform.localScale.x ;
		}
		
		if(MySprite != null){
			if(isSpUseEffect){
								
				// On an increase the sprite shows the target at once. Otherwise it follows the
				// animated scale, and the shown fill is recorded in saveTweenValue.
				if(saveUIValue < CurrentUIValue && saveUIValue != 0f){
					MySprite.fillAmount = this.CurrentUIValue ;
				}else{
					MySprite.fillAmount = gameObject.transform.localScale.x ;
					saveTweenValue = MySprite.fillAmount ;
				}
			}else{
				MySprite.fillAmount = this.CurrentUIValue ;
			}
		}
		
		if(CutSpObj != null){
			if(isCutSpUseEffect){
				// With the effect on, this sprite drops at once to a lower target but rises by
				// following the scale. For example, a fill of 0.6 with a target of 0.3 becomes 0.3
				// immediately.
				if(CutSpObj.fillAmount != CurrentUIValue){
					if(CutSpObj.fillAmount > CurrentUIValue){
						CutSpObj.fillAmount = CurrentUIValue ;
					}else{
						CutSpObj.fillAmount = gameObject.transform.localScale.x ;
					}
				}
			}else{
				CutSpObj.fillAmount = this.CurrentUIValue ;
			}

		}
	}
	
	private void SendEventToChild()
	{
		// Storing the reached value here is what enables the instant-increase path in the
		// CurrentUIValue setter.
		saveUIValue = CurrentUIValue ;
		if(eventReceiverObj != null && !string.IsNullOrEmpty(callWhenFinishedFun)){
			eventReceiverObj.SendMessage(callWhenFinishedFun ,this , SendMessageOptions.DontRequireReceiver) ;
		}
	}
	
	public void InitGameObjectScale()
	{
		// Restores x scale to 1, a full bar, and keeps y and z.
		gameObject.transform.localScale = new Vector3(1f ,gameObject.transform.localScale.y ,gameObject.transform.localScale.z) ;
	}
	
	public void SetCurrentEffectValue(float num)
	{
		if(MySlider != null){
			MySlider.sliderValue = num ;
		}
		
		if(MySprite != null){
			MySprite.fillAmount = num ;			
		}
		
		if(CutSpObj != null){
			CutSpObj.fillAmount = num ;
		}
	}
}
