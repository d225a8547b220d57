/*
 * Plays a timed intro sequence on one UI object: a text label fades in and out, an optional movie
 * plays, then two logo sprites fade in and out together, and finally the game is told to continue.
 * Tween components drive the alpha values. Each step names its per-frame and on-finish callbacks
 * as strings on this object, so the next step starts only from the previous tween's finish
 * callback or from an Invoke delay. Per-phase counters tell a fade-in finish from a fade-out
 * finish. InitAwake must run before StartPlay.
 */
using UnityEngine;
using KGUI;

public class GameLogWindow : MonoBehaviour {
	UISprite bgSp;
	UILabel gameTalkLa;
	UISprite peldaTiaLogSp;
	UISprite fenveMexLogSp;
	UISprite obdelorLogSp;
	CustomOneToZeroTween oneTween;
	CustomOneToZeroTween twoTween;
	/// <summary>
	/// Completions of the label tween so far: 0 until the fade-in ends, 1 while the fade-out runs,
	/// and reset to 0 when the label phase hands over.
	/// </summary>
	private int tweenCount = 0;
	private int obdelorTweenCount = 0;
	private int fenvemexTweenCount = 0;
	private Vector2 screenWH;
    private UITexture myTexture;
    private MovieTexture textMovie;
	private float tweenTime = 4;
	private float inoutTime = 2;
	private bool isPlays = false;
	public void InitAwake(){
		bgSp = transform.Find("TweenUI/BGSprite").GetComponent<UISprite>();
		gameTalkLa = transform.Find("TweenUI/Label").GetComponent<UILabel>();
		gameTalkLa.enabled = false;
		obdelorLogSp = transform.Find("TweenUI/ObdeLorLog").GetComponent<UISprite>();
		obdelorLogSp.enabled = false;
		fenveMexLogSp = transform.Find("TweenUI/FenveMexAndPeldaTiaLog/FenveMexTexture").GetComponent<UISprite>();
		fenveMexLogSp.enabled = false;
		peldaTiaLogSp = transform.Find("TweenUI/FenveMexAndPeldaTiaLog/PeldaTiaSprite").GetComponent<UISprite>();
		peldaTiaLogSp.enabled = false;
		twoTween = transform.Find("TweenUI/TweenAlphaCon1").GetComponent<CustomOneToZeroTween>();
		oneTween = transform.Find("TweenUI/TweenAlphaCon0").GetComponent<CustomOneToZeroTween>();
		twoTween.eventReceiver = gameObject;
		oneTween.eventReceiver = gameObject;
		twoTween.enterFrameObj = gameObject;
		oneTween.enterFrameObj = gameObject;
        myTexture = transform.Find("TweenUI/ObdeLorTexture").GetComponent<UITexture>();
        // If the movie asset is missing, textMovie stays null and FontEnd goes straight to the
        // logo fade.
        textMovie = (MovieTexture)Resources.Load("UIResource/ObdeLorLog/logo", typeof(MovieTexture));
        if (textMovie != null)
        {
            textMovie.loop = false;
            myTexture.mainTexture = textMovie;
        }
        myTexture.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}

	void Update () {
		if(screenWH.x != Screen.width || screenWH.y != Screen.height){
			// Keeps the background 200 units larger than the screen in each axis; for example,
			// 1920x1080 gives a 2120x1280 scale.
			bgSp.transform.localScale = new Vector3(Screen.width+200,Screen.height+200,1);
		}
	}

	public void StartPlay(){
		gameObject.SetActive(true);
		bgSp.transform.localScale = new Vector3(Screen.width+200,Screen.height+200,1);
		Play (0, 1.0f, 1.0f);
	}

	void Play(float fromAlpha,float toAlpha,float delays = 0f){
		// oneTween is shared with the logo phase, so both callback names are rewritten on every
		// call; LabelEnterTween then copies the tween value into the label alpha each frame.
		oneTween.callWhenFinished = "FontEnd";
		oneTween.enterFrameFun = "LabelEnterTween";
		oneTween.duration = inoutTime;
		oneTween.delay = delays;
		oneTween.from = fromAlpha;
		oneTween.to = toAlpha;
		gameTalkLa.enabled = true;
		oneTween.Play (true);
		oneTween.Reset ();
	}
	
	void LabelEnterTween(){
		gameTalkLa.alpha = oneTween.currTweenNum;
	}
	
	void FontEnd(){
		// The first finish is the fade-in, so the label waits tweenTime (4 s) and then fades out;
		// the second finish is the fade-out, which hands over to the movie or the logos.
		if(tweenCount == 0){
			Invoke ("PlayOut",tweenTime);
		}else if(tweenCount == 1){
			oneTween.callWhenFinished = string.Empty;
			oneTween.enterFrameFun = string.Empty;
			gameTalkLa.enabled = false;
			tweenCount = 0;
            if (textMovie != null)
            {
                myTexture.gameObject.SetActive(true);
                textMovie.Play();
				Invoke("TextureTweenOut", 6f);
            }else
                TextureTweenOut();
			return;
		}
		tweenCount ++;
	}
	
	void PlayOut(){
		CancelInvoke ("PlayOut");
		Play(1.0f,0f,0f);
	}
	
	void PlayObdeLorLog(float fromAlpha,float toAlpha){
		twoTween.callWhenFinished = "ObdeLorTweenEnd";
		twoTween.enterFrameFun = "ObdeLorAlphaChange";
		twoTween.duration = inoutTime;
		twoTween.from = fromAlpha;
		twoTween.to = toAlpha;
		obdelorLogSp.enabled = true;
		twoTween.Play (true);
		twoTween.Reset ();
	}
	
	
	void ObdeLorAlphaChange(){
		obdelorLogSp.alpha = twoTween.currTweenNum;
	}
	
	void ObdeLorTweenEnd(){
		if(obdelorTweenCount == 0){
			Invoke ("TextureTweenOut",tweenTime);
		}else if(obdelorTweenCount == 1){
			obdelorLogSp.enabled = false;
			obdelorTweenCount = 0;
			return;
		}
		obdelorTweenCount ++;
	}
	
	void TextureTweenOut()
	{
        myTexture.gameObject.SetActive(false);
		PlayFenveMexAndPeldaTiaTween (0f, 1f);
	}
	
	void PlayFenveMexAndPeldaTiaTween(float fromAlpha,float toAlpha){
		oneTween.callWhenFinished = "FenveMexTweenEnd";
		oneTween.enterFrameFun = "FenveMexPeldaTiaTween";
		oneTween.duration = inoutTime;
		// delay is not set here, so it keeps the 0 left by the Play call in PlayOut.
		oneTween.from = fromAlpha;
		oneTween.to = toAlpha;
		fenveMexLogSp.enabled = true;
		peldaTiaLogSp.enabled = true;
		oneTween.Play (true);
		oneTween.Reset ();
	}
	
	void FenveMexTweenEnd(){
		// The first finish holds the logos for 4 s and then fades them from 1 to 0; the second
		// finish ends the whole sequence.
		if(fenvemexTweenCount == 0){
			Invoke ("DelayPlayFenveMex",tweenTime);
		}else if(fenvemexTweenCount == 1){
			fenvemexTweenCount = 0;
			fenveMexLogSp.enabled = false;
			peldaTiaLogSp.enabled = false;
			gameObject.SetActive(false);
			oneTween.callWhenFinished = string.Empty;
			oneTween.enterFrameFun = string.Empty;	
			FightUIInterface.PlayLogEndShowEnterGame();
            if (textMovie != null)
            {
				// Only when a movie was loaded is the whole window destroyed and its movie
				// references dropped.
				Destroy (gameObject);
				textMovie=null;
				myTexture=null;
            }
			return;
		}
		fenvemexTweenCount ++;
	}
	
	void DelayPlayFenveMex(){
		CancelInvoke("DelayPlayFenveMex");
		PlayFenveMexAndPeldaTiaTween(1,0f);
	}
	
	void FenveMexPeldaTiaTween(){
		fenveMexLogSp.alpha = oneTween.currTweenNum;
		peldaTiaLogSp.alpha = oneTween.currTweenNum;
	}
}
