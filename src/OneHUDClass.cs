/*
 * Shows one floating combat text over a world object, drawn through the UI camera. PlayTween picks
 * a coloured message by effect type, then either starts the animation or, for a value that fails
 * its check, destroys the object at once. The animation is a chain of callbacks: StartAlphaTween
 * fades in and starts the rise, the rise's finish triggers a fade-out, and the fade-out's finish
 * calls AlphaTweenOver to destroy the object. Level-up text instead follows its object every frame
 * and is removed four seconds later by Invoke.
 */
using UnityEngine;

public class OneHUDClass : MonoBehaviour
{
	private TweenPosition posTween;
	private TweenAlpha alphaTween;
	
	private Camera worldCamera;
	private Camera guiCamera;
	
	private int alphaUICount ;
	private Transform lockObj ;
	private UILabel showNumLa ;
	private string currStr;

	
	private AnimationCurve offsetCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(3f, 40f));
	
	void Awake()
	{
		showNumLa = transform.Find("Label").GetComponent<UILabel>() ;
		showNumLa.text = string.Empty ;
	}
	
	public void PlayTween(SceneFightNumManage fightObj , GameObject obj ,SceneEffectType effectType, int num ,bool NPC)
	{
		worldCamera = Main.cameraMgr.GetMainCamera();
		guiCamera = FightUIInterface.getTipCamera;
	
		switch(effectType){
			case SceneEffectType.AddExp :
			if(num > 0){
				// Experience text is shown only when NPC is false.
				if(NPC == false){
					StartAlphaTween(obj , "[ffff00]经验+"+num+"[-]");
				}
			}else{
				GameObject.Destroy(this.gameObject) ;
			}
			break ;
			
			case SceneEffectType.AddNum :
			if(num > 0){				
				StartAlphaTween(obj , "[00ff00]+"+num+"[-]");
			}else{
				GameObject.Destroy(this.gameObject) ;
			}
			break ;
			
			case SceneEffectType.CutNum :
			if(num != 0){
				// NPC damage is white and other damage red. The number is printed as given, sign
				// included.
				string str = NPC ?"[ffffff]"+num+"[-]":"[ff0000]"+num+"[-]" ;
				StartAlphaTween(obj , str);
			}else{
				GameObject.Destroy(this.gameObject) ;
			}
			
			break ;
			
			case SceneEffectType.BaoJi :
			if(num != 0){
				string str = NPC ?"[ffffff]会心！"+num+"[-]":"[ff0000]会心！"+num+"[-]" ;
				StartAlphaTween(obj , str);
			}else{
				GameObject.Destroy(this.gameObject) ;
			}
			break ;
			
			case SceneEffectType.LevelUp :
				// Setting lockObj makes Update keep this text over the object each frame.
				this.lockObj = obj.transform ;
				showNumLa.text = "[ffff00]升级！[-]" ;
				ShowLevelPrompt() ;
				// The message is kept in currStr so SetMsgVisible can restore it after hiding.
				currStr = showNumLa.text ;
				break ;
				
			case SceneEffectType.ShanBi :
				StartAlphaTween(obj , "[9900ff]未命中！[-]");
				break ;
				
			default : break ;
		}
	}
	public void SetMsgVisible(bool state)
	{
		if(showNumLa != null){
			showNumLa.text = state ? currStr : string.Empty;
		}
	}

	private void StartAlphaTween(GameObject obj , string msg)
	{
		this.currStr = msg;
		
		//把世界坐标转屏幕坐标
		var tnPos = new Vector3();
		tnPos.x = obj.transform.position.x;
		// The anchor is 2 world units above the pivot. It is converted world to viewport on the
		// main camera, then viewport to world on the UI camera, so the text lands over the object
		// on screen.
		tnPos.y = obj.transform.position.y + 2;
		tnPos.z = obj.transform.position.z;
		
		var mPos = worldCamera.WorldToViewportPoint(tnPos);
		
		//关联到UI层的相机上，所以坐标都需要转为UI相机坐标
		var pos = guiCamera.ViewportToWorldPoint(mPos);
		this.transform.position = pos;
		
		showNumLa.text = msg;
		
		alphaTween = this.gameObject.AddComponent<TweenAlpha>();
		alphaTween.from = 0.0001f;
		alphaTween.to = 1f;
		alphaTween.duration = 0.5f;
		alphaTween.Play(true) ;
		alphaTween.Reset();
		
		StartPositionTween();
	}
	
	private void ShowLevelPrompt()
	{
		showNumLa.transform.localPosition = new Vector3(transform.localPosition.x ,transform.localPosition.y + 60,transform.localPosition.z);
		// Level-up text skips the tween chain, so this delayed call is what removes it.
		Invoke("PositionTweenFinish", 4f) ;
	}
	
	void PositionTweenFinish()
	{
		this.lockObj = null ;
		GameObject.Destroy(this.gameObject) ;
	}
	
	private void StartPositionTween()
	{
		posTween = this.gameObject.AddComponent<TweenPosition>();
		posTween.eventReceiver = transform.gameObject ;
		posTween.callWhenFinished = "PositionTweenOver" ;
		posTween.duration = 1f ;
		posTween.animationCurve =  offsetCurve;
		posTween.from = transform.localPosition ;
		// The text rises 20 local units from where it was placed.
		posTween.to = new Vector3(transform.localPosition.x ,transform.localPosition.y+20 ,transform.localPosition.z) ;
		posTween.Play(true) ;
		posTween.Reset();
	}
	
	void Update()
	{
		// Only level-up sets lockObj, so other texts stay where they spawned.
		if(this.lockObj != null && worldCamera != null){
			//把世界坐标转屏幕坐标
			var tnPos = new Vector3();
			tnPos.x = this.lockObj.transform.position.x;
			tnPos.y = this.lockObj.transform.position.y + 2;
			tnPos.z = this.lockObj.transform.position.z;
			
			var mPos = worldCamera.WorldToViewportPoint(tnPos);
			
			//关联到UI层的相机上，所以坐标都需要转为UI相机坐标
			var pos = guiCamera.ViewportToWorldPoint(mPos);
			this.transform.position = pos;
		}
	}
	
	private void PositionTweenOver()
	{
		TweenAlpha alphaTween = this.gameObject.AddComponent<TweenAlpha>();
		alphaTween.duration = 1f ;
		alphaTween.from = 1;
		alphaTween.to = 0.001f;
		alphaTween.Play(true) ;
		alphaTween.Reset() ;
		
		alphaTween.eventReceiver = this.gameObject ;
		alphaTween.callWhenFinished = "AlphaTweenOver" ;
	}

	/// <summary>
	/// Public so SceneFightNumManage can end a text early. Destroy takes effect at the end of the
	/// frame, so the field resets below still run on a live component.
	/// </summary>
	public void AlphaTweenOver()
	{
		GameObject.Destroy(this.gameObject) ;
		
		this.lockObj = null ;
		
		this.alphaTween = null ;
		this.posTween = null ;
		this.showNumLa = null ;
	}
}
