/*
 * Shows an NPC's dialogue bubble that follows the NPC on screen, steps through the dialogue lines
 * and their voice clips, and can first turn the NPC to face the major actor. StartChat and
 * Create3DWindow must run before Unity calls Start, which reads changeDir and curActor. Start then
 * either speaks the first line or starts the turn. Update advances the lines on a timer, fades the
 * bubble while the game is in UI state, and when time runs out restores the facing, resets state
 * and asks the chat manager to delete the box.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcTalkAutoWindowTest : MonoBehaviour
{
    private GameObject myWnd;
	private Camera worldCamera;
	private Camera guiCamera;
	private GameObject WndParent;
    private int chatid;
	public UILabel textValue;

    private GameObject npcObj;
    private Actor curActor;
    
    public UISprite bgSP;
    public UnityEngine.Camera uiCamera;
    public UILabel text;
    public UISprite background;
    private Vector3 mPos;
    private Transform mTrans;
    private Vector3 mSize;
    public string ShowNpcMsg = "1234567890123213342435";
    private int num = 1;
    private float time = 3.0f;
    private string AniName;
    private List<string> speakLst = new List<string>();
    public float appearSpeed = 10f;
    public bool scalingTransitions = true;
    private Transform wndObj;
    private List<string> yuyinIdLst;
    private string curYuYinId = string.Empty;
    private bool isChangeDirection;
    /// <summary>
    /// Sentinel meaning no saved rotation; Update and SetDir only restore the facing when the value
    /// differs from it.
    /// </summary>
    private Vector3 originalAng = new Vector3(99999, 99999, 99999);
    private string changeDir = string.Empty;
    private UIWidget[] mWidgets;
    void Awake()
    {
        background = transform.Find("AutoScaleWindowfight/BGSprite").GetComponent<UISprite>();
        text = transform.Find("AutoScaleWindowfight/TalkLabelMsg").GetComponent<UILabel>();
        wndObj = transform.Find("AutoScaleWindowfight");
        // Widgets are captured once here, so SetContinerAlpha only fades widgets that exist at
        // Awake.
        mWidgets = GetComponentsInChildren<UIWidget>();
    }
    void Start()
    {
        mTrans = transform;
        mPos = mTrans.localPosition;
        mSize = mTrans.localScale;
        // For "y", the bubble stays hidden while the actor turns toward the major actor, and its
        // current angles are saved so the turn can be undone later.
        if (changeDir == "y")
        {
            background.enabled = false;
            text.enabled = false;
            originalAng = curActor.moveCtrl.GetTransform().eulerAngles;
            Vector3 dir = Main.actorMgr.GetMajor().moveCtrl.GetTransform().position - curActor.moveCtrl.GetTransform().position; //求出经过旋转后的方向向量     
            // With y zeroed the look rotation stays level, so the actor only turns about its
            // vertical axis.
            dir.y = 0;
            Quaternion rotation = new Quaternion();
            rotation.SetLookRotation(dir);
            isChangeDirection = true;
            curActor.moveCtrl.Rotate(rotation.eulerAngles);
        }
        else
        {
            SetFirstSpeak();
        }
    }

    void Update()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (isChangeDirection)
        {
            // The first line is shown only once the turn has finished; until then Update returns
            // early and the timer is not counted down.
            if (curActor.moveCtrl.IsRotating() == false)
            {
                background.enabled = true;
                text.enabled = true;
                SetFirstSpeak();
                isChangeDirection = false;
            }
            // The bubble is faded to a near-zero alpha in UI state rather than disabled, and
            // restored to full alpha otherwise.
            if (Main.stateMgr.getCurrState() == GameStateManager.GameState.UI)
                SetContinerAlpha(0.0001f);
            else
                SetContinerAlpha(1f);
            return;
        }

        time -= Time.deltaTime;
        if(time<=0 && num < speakLst.Count)
        {
            // A non-empty voice list is indexed like the lines, so it needs an entry for each
            // line.
            if (yuyinIdLst.Count > 0)
            {
                curYuYinId = yuyinIdLst[num];
            }
            // 3 seconds is the default; SetText may replace it with the voice clip's length.
            time = 3.0f;
            SetText(speakLst[num]);
            num++;
        }
        if (Main.stateMgr.getCurrState() == GameStateManager.GameState.UI)
            SetContinerAlpha(0.0001f);
        else
            SetContinerAlpha(1f);
        // Because time stays below zero, later frames repeat this block, so the chat box can be
        // deleted on a later frame once the actor stops rotating; Clear resets originalAng, so the
        // rotation back runs only once.
        if (time < 0f)
        {
            if (myWnd != null)
            {
                Destroy(myWnd);//销毁窗口
            }
            if (originalAng != new Vector3(99999, 99999, 99999))
            {
                curActor.moveCtrl.Rotate(originalAng);
            }
            Clear();
            if(curActor.moveCtrl.IsRotating() == false)
            {
                Main.chat.delChatBox(chatid);
            }
        }
    }
    private void SetContinerAlpha(float alpha)
    {
        for (int i = 0, imax = mWidgets.Length; i < imax; ++i)
        {
            UIWidget w = mWidgets[i];
            Color c = w.color;
            c.a = alpha;
            w.color = c;
        }
    }
    /// <summary>
    /// Snaps the actor straight back to the saved angles with SetAngle, unlike the Rotate used in
    /// Update.
    /// </summary>
    public void SetDir()
    {
        if (originalAng != new Vector3(99999, 99999, 99999))
        {
            curActor.moveCtrl.SetAngle(originalAng);
        }
    }
    private void SetFirstSpeak()
    {
        // "no" means no animation is played.
        if (AniName != "no")
        {
            curActor.aniCtrl.Play(AniName);
        }
        if (yuyinIdLst.Count > 0)
        {
            curYuYinId = yuyinIdLst[0];
        }
        // speakLst must hold at least one line.
        SetText(speakLst[0]);
    }

	public void Create3DWindow (Actor act )
    {
		if(!worldCamera)
			worldCamera = Main.cameraMgr.GetMainCamera();
        curActor = act;
        npcObj = act.GetObject();
		myWnd   =(GameObject)Instantiate (Resources.Load("UIResource/Prefabs/FightUIPrefab/NumSphere"));
        //创建为被跟踪物体的子物体模式
		myWnd.transform.parent = npcObj.transform;
		myWnd.layer = npcObj.layer;
		myWnd.transform.localPosition = new Vector3(0, 2.5f, 0);
		
        //被跟踪的模型体积大于2时，同比例缩小应答窗口
		if(npcObj.transform.localScale.x >= 2)
		{
			float scaleX = npcObj.transform.localScale.x;
			
			myWnd.transform.localScale = new Vector3(1/scaleX, 1/scaleX, 1/scaleX);
		}
		else
		{
			myWnd.transform.localScale = Vector3.one;
		}
		guiCamera = FightUIInterface.getTipCamera;
	}
	
	
	//---------------------------------父对象的跟踪
	public void LateUpdate()
	{
	    if(!worldCamera || !guiCamera || !myWnd)
	    {
	        return;
		}
		
	    //将世界坐标系转换为主视窗视口坐标
	    // Sits 2.5 units above the NPC, higher than AutoWindowChat.
	    Vector3 viewportPos = new Vector3(npcObj.transform.position.x,npcObj.transform.position.y + 2.5f,npcObj.transform.position.z);
	    viewportPos = worldCamera.WorldToViewportPoint(viewportPos);
		
		//将视口坐标反转成GUI模式视窗坐标
	    Vector3 guiPos = guiCamera.ViewportToWorldPoint(viewportPos);
	    
		wndObj.position = guiPos;
		
	}
	//-----------
	public void StartChat(int id,int npcid,int dialogueid,string ani,string changedir)
	{
        OneDialogueInfo dialogue = ChatDataManager.GetDialogue(dialogueid);
        yuyinIdLst = dialogue.voicelst;
		chatid = id;
        AniName = ani;
        speakLst = dialogue.contentlst;

        changeDir = changedir;
	}
    //设置说话
    private void SetText(string tooltipText)
    {
        if (text != null)
        {
            text.text = tooltipText;
        }
        // "no" or an empty id means no voice. Otherwise time becomes the value PlayTalk returns,
        // and a return of 0 falls back to 3 seconds.
        if (curYuYinId != "no" && curYuYinId != string.Empty)
        {
            time = Main.audioMgr.PlayTalk(curYuYinId, false);
            if (time == 0)
            {
                time = 3.0f;
            }
        }
        mPos = UnityEngine.Input.mousePosition;

        // Update the background
        if (background != null)
        {
            Transform backTransform = background.transform;
            Transform textTransform = text.transform;
            Vector3 textPos = textTransform.localPosition;
            Vector3 textScale = textTransform.localScale;

            // Example: relativeSize (2,1), text scale (20,20), borders all 5 and text at (10,-8)
            // give a width of 40+5+5+(10-5)*2=60 and a height of 20+5+5+(8-5)*2=36.
            mSize = text.relativeSize;
            mSize.x *= textScale.x;
            mSize.y *= textScale.y;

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
            // Keeps the bubble in view: x is capped at 1 minus its width fraction, and y is held
            // at or above its height fraction.
            mPos.y = Mathf.Max(mPos.y, vo.y);

            // Update the position
            mTrans.position = uiCamera.ViewportToWorldPoint(mPos);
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
    private void Clear()
    {
        // Only resets state and hides the widgets; the object itself is not destroyed here.
        isChangeDirection = false;
        originalAng = new Vector3(99999, 99999, 99999);
        background.enabled = false;
        text.enabled = false;
        changeDir = string.Empty;
    }
}
