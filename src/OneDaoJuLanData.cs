/*
 * Drives one slot of the item bar: its frame sprite, its effect objects and a cooldown mask
 * animated by a CustomOneToZeroTween. InitAwake must run first, since it finds the children, adds
 * the tween component and creates the effect instance; until then tweenObj, effectObj and
 * actionObj are null. A cooldown starts from OnClickItem or MoveToZero, can be frozen with
 * PausePlay and resumed with ContinuePlay, and ends in TweenOver, which the tween calls by name.
 * Hovering a filled slot shows a skill tip or a bag tip and plays a sound.
 */
using UnityEngine;

//道具栏 一格物品的数据类
public class OneDaoJuLanData : MonoBehaviour {
	[HideInInspector]
	public OneItemDragEvent currDragObj = null;
	private CustomOneToZeroTween tweenObj = null;
	private GameObject tweenBG;
	private bool isHaveItems = false;
	private GameObject effectObj;

	private float tweenTimes = 1f;
	public float tweenTime {
		get { return tweenTimes;}
		set { tweenTimes = value;}
	}
	
	public float currTweenValue {
		get { return tweenObj.currTweenNum; }
		set { tweenObj.currTweenNum = value; }
	}

	public bool isHaveItem {
		get { return isHaveItems; }
		set { isHaveItems = value; }
	}
	
	[HideInInspector]
	public UISprite arrowSp;

	[HideInInspector]
	public int currPos;
	
	/// <summary>
	/// Reports actionObj, the object SetActionPlay toggles, not the effect made by MakeEffect.
	/// </summary>
	public bool GetEffectObjActive {
		get { return actionObj.activeSelf; }
	}
	
	public void InitAwake() {
		arrowSp = transform.Find("ArrowSprite").GetComponent<UISprite>();
		arrowSp.gameObject.SetActive(false);
		tweenObj = transform.Find("TweenMaskObj").gameObject.AddComponent<CustomOneToZeroTween>();
		tweenBG = transform.Find("NotActiveSprite").gameObject;
		tweenObj.uiSpObj = tweenBG.GetComponent<UISprite>();
		tweenObj.eventReceiver = gameObject;
		// The tween calls TweenOver on this GameObject by name when it finishes, so renaming that
		// method stops the mask from being hidden.
		tweenObj.callWhenFinished = "TweenOver";
		waiguangSp = transform.Find("WaikuangSprite").GetComponent<UISprite>();
		maskBeiDongSkillObj = transform.Find("NotActiveSprite").gameObject;

		actionObj = transform.Find("ActiveEffect").gameObject;
		MakeEffect();
		SetEffectActive(false);
		MaskBeiDongNotUse(false);
		SetActionPlay(false);
		tweenBG.SetActive(false);
	}
	private void MakeEffect() {
		effectObj = Instantiate(Resources.Load("UIResource/Prefabs/Prefabss/UIxunhuanguang_E", typeof(GameObject))) as GameObject;
		effectObj.transform.parent = transform.Find("ItemSprite");
		effectObj.layer = gameObject.layer;
		effectObj.transform.localScale = Vector3.one;
		effectObj.transform.localEulerAngles = Vector3.zero;
		effectObj.transform.localPosition = new Vector3(0,0,-90);

	}
	
	//0物品栏的主动技能
	//1物品栏的被动技能
	//2GridItem上的主动技能
	public void SetWaiKuangState(int index = 0) {
		// Indices 0 and 2 both give zhudong; any other value leaves the sprite as it is.
		if (index == 2) {
			waiguangSp.spriteName = "zhudong";
			waiguangSp.MakePixelPerfect();
			return;
		}
		if (index == 0) {
			waiguangSp.spriteName = "zhudong";
			waiguangSp.MakePixelPerfect();
		}
		else if (index == 1) {
			waiguangSp.spriteName = "beidong";
			waiguangSp.MakePixelPerfect();
		}
	}
	
	private GameObject maskBeiDongSkillObj;
	public void MaskBeiDongNotUse(bool flg) {
		maskBeiDongSkillObj.SetActive(flg);
	}
	
	public void SetEffectActive(bool state) {
		effectObj.SetActive(state);
	}
	private GameObject actionObj;
	public void SetActionPlay(bool flg) {
		actionObj.SetActive(flg);
	}
	//图标变灰
	public void SetItemIconIntoGray(bool isGray){
	}
	
	//设置技能是否可用
	public void SetSkillLockState(bool state) {
		if (arrowSp != null) {
			arrowSp.gameObject.SetActive(state);
		}
	}
	float startTime = 0f;
	public void PlayTween(float startNum, float endNum, float time = 0.2f) {
		startTime = Time.time;
		tweenObj.from = startNum;
		tweenObj.to = endNum;
		// Exactly 0.2 counts as no time given and uses tweenTime instead, so a 0.2 s tween cannot
		// be requested.
		tweenObj.duration = time == 0.2f ? tweenTime : time;
		tweenObj.Play(true);
		tweenObj.Reset();
		isPlaying = true;
		tweenBG.SetActive(true);
	}
	float pauseShengYuTime = 0;
	public void PausePlay() {
		if (!isPlaying) {
			return;
		}
		// Time left on the cooldown, e.g. tweenTime 5 started at 10 and paused at 12 leaves 3. A
		// zero-change 0.001 s tween then freezes the mask at its current value, and isPlaying is
		// cleared after PlayTween set it.
		pauseShengYuTime = tweenTime - (Time.time - startTime) ;
		PlayTween(tweenObj.currTweenNum,tweenObj.currTweenNum, 0.001f);
		isPlaying = false;
	}
	public void ContinuePlay() {
		if (isPlaying) {
			return;
		}
		// Runs from the frozen value to 0 over the saved time; keeping it in tweenTime makes a
		// later pause measure against this shorter run.
		tweenTime = pauseShengYuTime;
		PlayTween(tweenObj.currTweenNum,0f, pauseShengYuTime);
	}
	[HideInInspector]
	public bool isPlaying = false;
	/// <summary>
	/// useCanTime is the Time.time at which the item becomes usable; e.g. 15 at time 12 runs the
	/// mask from 1 to 0 over 3 s, while a time already past just hides it.
	/// </summary>
	public void OnClickItem(float useCanTime) {
		BagItemTipManage.OnHoverItem(false, null);
		if (useCanTime - Time.time >= 0f) {
			tweenTime = Mathf.Abs(useCanTime - Time.time);
			PlayTween(1f,0f,tweenTime);
			tweenBG.SetActive(true);
		}
		else {
			tweenBG.SetActive(false);
		}
	}

	/// <summary>
	/// Works like OnClickItem but continues from the mask's current value; a time already past
	/// resets the slot instead.
	/// </summary>
	public void MoveToZero(float useCanTime) {
		if (useCanTime - Time.time >= 0f) {
			tweenTime = Mathf.Abs(useCanTime - Time.time);
			PlayTween(tweenObj.currTweenNum,0f,tweenTime);
			tweenBG.SetActive(true);
		}
		else {
			InitItemData();
		}
	}
	private void TweenOver() {
		// The freezing tween of a paused cooldown leaves the mask up.
		if (!isPlaying) {
			return;
		}
		tweenBG.SetActive(false);
		isPlaying = false;
	}
	
	public void InitItemData() {
		// The near-instant tween to 0 sets isPlaying, so its TweenOver still hides the mask and
		// clears the flag.
		PlayTween(0f,0f,0.0001f);
		tweenBG.SetActive(false);
		SetActionPlay(false);
		MaskBeiDongNotUse(false);

	}
	UISprite waiguangSp;
	/// <summary>
	/// NGUI hover callback: empty slots show nothing, items of type skill use the skill tip, all
	/// others the bag tip, and the sound plays only on enter.
	/// </summary>
	void OnHover(bool state) {
		if (!isHaveItem || currDragObj == null) {
			return;
		}
		if (state) {
			OneItemDragEvent.mouseState = UIDragMouseState.MouseRollOver;

		}
		else {
			OneItemDragEvent.mouseState = UIDragMouseState.MouseRollOut;
		}
		if (currDragObj.GetItemData().itemType == "skill") {
			WuGongTipManage.OnHoverShowTip(state, currDragObj.GetItemData());
		}
		else {
			BagItemTipManage.OnHoverItem(state, currDragObj);
		}
		if (!state) {
			return;
		}
		AudioClip oneClip = (AudioClip)Main.assetMgr.queryConstAsset("shubiaoxiangying_S",ABdataType.Sound);
		if (oneClip != null) {
			NGUITools.PlaySound(oneClip, Main.audioMgr.getEffectVolume());
		}
	}

	void OnDrag() {
        BagItemTipManage.OnHoverItem(false, null);
		//隐藏武功
		WuGongTipManage.OnHoverShowTip(false, null);
	}
}
