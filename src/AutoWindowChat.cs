using UnityEngine;

/// <summary>
/// Timed speech bubble that follows a world object. It removes itself from its manager when the
/// time runs out.
/// </summary>
public class AutoWindowChat : MonoBehaviour
{
	
	

	
	private GameObject myWnd;
	private Camera worldCamera;
	private Camera guiCamera;
	private GameObject WndParent;
	private int chatid;
	public UILabel textValue;
	private GameObject npcObj;
    public UISprite bgSP;
    public UnityEngine.Camera uiCamera;
    public UILabel text;
    public UISprite background;
    private Vector3 mPos;
    private Transform mTrans;
    private Vector3 mSize;
    public string ShowNpcMsg = "1234567890123213342435";
    private float time = 3.0f;
    public float appearSpeed = 10f;
    public bool scalingTransitions = true;
    private Transform wndObj;
    private CloneAutoWindowManage myWndObj;

	// Use this for initialization
	void Awake () 
    {
        background = transform.Find("AutoScaleWindowfight/BGSprite").GetComponent<UISprite>();
        text = transform.Find("AutoScaleWindowfight/TalkLabelMsg").GetComponent<UILabel>();
        wndObj = transform.Find("AutoScaleWindowfight");
	
        
    }
    void Start()
    {
        mTrans = transform;
        mPos = mTrans.localPosition;
        mSize = mTrans.localScale;
    }
	// Update is called once per frame
	void Update () 
    {
        // A bubble that Create3DWindow has not set up never counts down.
        if (npcObj == null)
            return;
        time -= Time.deltaTime;
        if (time <= 0f)
        {
            // Clear destroys this object, so the countdown ends here.
            Clear();
        }
	}
	
    //创建一个窗口
	public void Create3DWindow ( GameObject npcObjs ,string showText,float times=2,CloneAutoWindowManage wnd=null) {
		myWndObj = wnd;
        time = times;
        npcObj = npcObjs;
        
		if(!worldCamera)
			worldCamera = Main.cameraMgr.GetMainCamera();
		
        myWnd =(GameObject)Instantiate (Resources.Load("UIResource/Prefabs/FightUIPrefab/NumSphere"));
		myWnd.transform.parent=npcObj.transform;
		myWnd.layer=npcObj.layer;
		myWnd.transform.localPosition = new Vector3(0, 2.5f, 0);
		
		// For targets scaled 2 or more, the inverse scale keeps the child at its normal size;
		// scale 4 gives 0.25.
		if(npcObj.transform.localScale.x>=2)
		{
			float scaleX = npcObj.transform.localScale.x;
			
			myWnd.transform.localScale = new Vector3(1/scaleX,1/scaleX,1/scaleX);
		}
		else
		{
			myWnd.transform.localScale = Vector3.one;	
		}
		
		guiCamera = FightUIInterface.getTipCamera;
		SetText(showText);
	}
	
	
	//---------------------------------进行跟踪
	public void LateUpdate()
	{
	    // Does nothing until Create3DWindow has set both cameras and the window.
	    if(!worldCamera || !guiCamera || !myWnd)
	    {
	        return;
		}
		
	    //将世界坐标系转换为主视窗视口坐标
	    // The bubble is anchored 2 units above the target's origin.
	    Vector3 viewportPos = new Vector3(npcObj.transform.position.x,npcObj.transform.position.y + 2f,npcObj.transform.position.z);
	    viewportPos = worldCamera.WorldToViewportPoint(viewportPos);
		
		//将视口坐标反转成GUI模式视窗坐标
	    Vector3 guiPos = guiCamera.ViewportToWorldPoint(viewportPos);
	    
		// Viewport coordinates are shared by both cameras, so this maps the point seen by the
		// world camera onto the GUI camera.
		wndObj.position = guiPos;
	}
    private void SetText(string tooltipText)
    {
        if (text != null) 
        {
            text.text = tooltipText;
        }
        mPos = UnityEngine.Input.mousePosition;

        // Update the background
        if (background != null)
        {
            Transform backTransform = background.transform;
            Transform textTransform = text.transform;
            Vector3 textPos = textTransform.localPosition;
            Vector3 textScale = textTransform.localScale;

            mSize = text.relativeSize;
            mSize.x *= textScale.x;
            mSize.y *= textScale.y;

            // Adds the background borders and twice the text inset to the text size; for example
            // text 100 wide, borders 8 and 8, text x 12 gives 100+16+8 = 124.
            mSize.x += (background.border.x + background.border.z + (textPos.x - background.border.x) * 2f);
            mSize.y += (background.border.y + background.border.w + (-textPos.y - background.border.y) * 2f);
            mSize.z = 1f;

            backTransform.localScale = mSize;
        }
        if (uiCamera != null)
        {
            // Since the screen can be of different than expected size, we want to convert
            // mouse coordinates to view space, then convert that to world position.
            mPos.x = Mathf.Clamp01(mPos.x / Screen.width);
            mPos.y = Mathf.Clamp01(mPos.y / Screen.height);

            // Calculate the viewport offset from the center
            float f = uiCamera.orthographicSize / mTrans.parent.lossyScale.y;
            float py = Screen.height * 0.5f / f;
            Vector2 vo = new Vector2(py * mSize.x / Screen.width, py * mSize.y / Screen.height);

            // Adjust the position to always be within sight
            mPos.x = Mathf.Min(mPos.x, 1f - vo.x);
            mPos.y = Mathf.Max(mPos.y, vo.y);

            // Update the position
            mTrans.position = uiCamera.ViewportToWorldPoint(mPos);
            // Rounds to whole local units so the sprites line up with pixels.
            mPos = mTrans.localPosition;
            mPos.x = Mathf.Round(mPos.x);
            mPos.y = Mathf.Round(mPos.y);
            mTrans.localPosition = mPos;
        }
        else
        {
            // Checking the right edge
            if (mPos.x + mSize.x > Screen.width)
            {
                mPos.x = Screen.width - mSize.x;
            }
            // Checking the bottom edge
            if (mPos.y - mSize.y < 0f)
            {
                mPos.y = mSize.y;
            }

            // Convert from pixels to 1:1 scaling
            mPos.x -= Screen.width * 0.5f;
            mPos.y -= Screen.height * 0.5f;
        }
    }

    //销毁窗口
    public void Clear()
    {
        // Unregisters from the manager, if one made it, before the object is destroyed; the
        // sphere left on the target goes too.
        if (myWndObj != null)
            myWndObj.ClearOneWindow(this);
        Destroy(myWnd);
        Destroy(gameObject);//销毁窗口绑定
        myWndObj = null;
    }
    
}
