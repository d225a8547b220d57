/*
 * Shows a health bar and name label that follow a character on screen. Awake finds the label and
 * the two fill sprites, adds a CustomOneToZeroTween that drives the yellow sprite, and hides the
 * object. AddXueTiaoToScene stores the role's object and status, chooses visibility from its
 * display flags, sets the fill from HP and measures the model height. After that, LateUpdate
 * places the bar above the object each frame, and SetSliderValue refreshes visibility and fill.
 */
using UnityEngine;

public class OneXueTiaoClass : MonoBehaviour
{
	private UILabel nameLa ;
	private UISprite uiSpObj;
	private UISprite redSp ;
	private CustomOneToZeroTween spTween ;
	
	[HideInInspector]
	public GameObject addXTObj ;
	
	private Camera mainCamera ;
	private Camera guiCamera ;
	
	private GameObject followObj;
	private Vector3 centrePoint;
	[HideInInspector]
	public RoleStatus roleStatus ;
	
	private GameObject xueUI ;

	/// <summary>
	/// The vertical offset above the followed object's pivot. It stays 2 when there is no
	/// CharacterController.
	/// </summary>
	private float modelHight = 2f ;

	private Transform mTrans ;
	private bool isStandShow = false ;
	
	private float timeTweens = 1f ;
	public float timeTween{
		get{
			return timeTweens ;
		}
		set{
			this.timeTweens = value ;
		}
	}
	
	void Awake()
	{
		nameLa = this.transform.Find("Obj/NameLabel").GetComponent<UILabel>() ;
		uiSpObj=this.transform.Find("Obj/XueUI/Yellowground").GetComponent<UISprite>();
		redSp = this.transform.Find("Obj/XueUI/Foreground").GetComponent<UISprite>() ;
		
		spTween = this.gameObject.AddComponent<CustomOneToZeroTween>();
		spTween.uiSpObj = uiSpObj ;
		mTrans = this.transform.Find("Obj");
		xueUI = this.transform.Find("Obj/XueUI").gameObject;
		SetUIVisible(3);
	}
	
	/// <summary>
	/// Modes are 1 for name only, 2 for name plus bar, and 3 to hide the whole object; other values
	/// change nothing. The main camera is fetched here if missing.
	/// </summary>
	private void SetUIVisible(int index)
	{
		if(mainCamera == null){
			mainCamera = Main.cameraMgr.GetMainCamera();
		}
		if(index == 1){
			nameLa.gameObject.SetActive(true);
			xueUI.SetActive(false);
			this.gameObject.SetActive(true);
		}else if(index == 2){
			nameLa.gameObject.SetActive(true);
			xueUI.SetActive(true);
			this.gameObject.SetActive(true);
		}else if(index == 3){
			this.gameObject.SetActive(false);
		}
	}

	public void SetXueTiaoValue(float num)
	{
		// On damage the red foreground jumps to the new value while the yellow layer eases down
		// over 0.5 s, leaving a trailing strip. For example, 0.8 to 0.5 sets red to 0.5 and tweens
		// yellow from 0.8. On heals both are set at once.
		if(uiSpObj.fillAmount > num){
			spTween.from = uiSpObj.fillAmount ;
			spTween.to = num ;
			spTween.duration = 0.5f ;
			spTween.Play(true) ;
			spTween.Reset() ;
		}else{
			uiSpObj.fillAmount = num ;
		}
		
		redSp.fillAmount=num;
	}

	public void SetObjVisible(bool isShow)
	{
		if(mTrans != null){
			mTrans.gameObject.SetActive(isShow) ;
		}
	}
	
	public void ClearXueTiao()
	{
		// Once followObj is cleared, LateUpdate stops moving the bar, and SetObjVisible no longer
		// has a target.
		mTrans = null ;
		followObj = null;
		addXTObj = null ;
	}
	
	public void SetSliderValue(RoleStatus status)
	{
		// Showing HP also shows the name. Clearing both flags hides the whole object.
		if(status.bDisplayHP){
			SetUIVisible(2);
		}else if(!status.bDisplayHP&&status.bDisplayName){
			SetUIVisible(1);
		}else if(!status.bDisplayHP&&!status.bDisplayName){
			SetUIVisible(3);
		}
		
		// For example, 30 of 120 HP gives a fill of 0.25.
		SetXueTiaoValue((float)status.nHP / (float)status.nMaxHP) ;
	}
	
	public void Hide()
	{
		SetUIVisible(3) ;
	}
	
	public void AddXueTiaoToScene(RoleStatus status)
	{
		this.mainCamera = Main.cameraMgr.GetMainCamera();
		this.guiCamera = FightUIInterface.getNGUICamera;
		
		this.followObj = status.obj ;
		this.roleStatus = status ;
		if(status.bDisplayHP){
			SetUIVisible(2);
		}else if(!status.bDisplayHP&&status.bDisplayName){
			SetUIVisible(1);
		}else if(!status.bDisplayHP&&!status.bDisplayName){
			SetUIVisible(3);
		}
		
		SetXueTiaoValue((float)roleStatus.nHP / (float)roleStatus.nMaxHP) ;
		
		if(status.obj == null){
			Debug.LogError("AddXueTiaoToScene "+status.szName+" error.");
			this.modelHight = 2f ;
		}else{
			if(status.obj.GetComponent<CharacterController>() == null){
				Debug.LogError("AddXueTiaoToScene "+status.szName + " "+status.obj.name+" error."); 
				this.modelHight = 2f ;
			}else{
				// The bar sits 0.2 above the controller's bounds height, just over the head.
				this.modelHight = status.obj.GetComponent<CharacterController>().bounds.size.y + 0.2f;
			}
		}
		
		// The level prefix is added only when the bar is visible, that is, when mode 2 was just
		// chosen.
		if(xueUI.activeSelf==true){
			nameLa.text = "LV." + roleStatus.nLevel + " " + roleStatus.szName ;
		}
		else{
			nameLa.text = roleStatus.szName ;
		}
		
	}
	
	public void LateUpdate()
	{
		// Does nothing until AddXueTiaoToScene has set both cameras and the followed object.
		if(this.mainCamera != null && this.guiCamera != null && this.followObj != null){
			//把世界坐标转屏幕坐标
			var tnPos = new Vector3();
			tnPos.x = this.followObj.transform.position.x;
			tnPos.y = this.followObj.transform.position.y + modelHight;
			tnPos.z = this.followObj.transform.position.z;
			
			var mPos = this.mainCamera.WorldToViewportPoint(tnPos);
			
			//关联到UI层的相机上，所以坐标都需要转为UI相机坐标
			var pos = this.guiCamera.ViewportToWorldPoint(mPos);
			this.transform.position = pos;
		}
	}
}
