/*
 * Runs a full-screen black overlay that plays scripted text for one MainTaskNode and then passes
 * control back to the task manager. A caller supplies the node through SetStartTalkData and fades
 * the sprite in with Play(false, time). When that tween ends, BianHei shows the labels and
 * StartTalk begins either a timed centre caption or a list of bottom lines that Update steps
 * through. FinishTalk resets all state and calls Main.taskMgr.GoNext with the saved node id.
 * Play(true, time) fades out and destroys the grandparent object. If notdel was set, FinishTalk
 * skips ClearScreenBlack, and the next SetStartTalkData starts talking at once without waiting for
 * a fade.
 */
using System;
using UnityEngine;
/// <summary>
/// 黑场界面
/// </summary>
public class SetBGBlock : MonoBehaviour
{
    TweenAlpha alphaTween;//用来设置弹出缩小以及透明度系数
    UISprite sp;//设置黑色
    UILabel centerLa;//设置中间对白
    UILabel bottomLa;// 用来设置下方语言
    string curNodeId = string.Empty;// 记录当前节点id
	float durationTime;// 设置持续时间
    OneDuihua curTalkData;//当前剧情数据
    MainTaskNode curNode;// 记录此剧情的全部数据
    float curSoundDelyTime;//当前句播放延迟时间
    float talkTime;// 在脚本中设定循环时间
    /// <summary>
    /// True only for bottom-type nodes that have lines. It switches Update between stepping through
    /// lines and counting down durationTime.
    /// </summary>
    bool isTalk;
    int curTalkNum;// 对白剧情数
    /// <summary>
    /// Makes FinishTalk run once in the duration branch, even though Update keeps decrementing
    /// durationTime.
    /// </summary>
    bool talkOver;
    bool SoundPlaying;// 是否在播放声音
    bool isStart;// 是否开始黑场
    bool isNotDel = false;// 如果黑场不被删除 则一直存在
    /// <summary>
    /// Holds the notdel flag of the previous SetStartTalkData call.
    /// </summary>
    bool preIsNotDel = false;
	void Awake()
	{
        transform.localPosition = Vector3.zero;
        alphaTween = transform.Find("Sprite").GetComponent<TweenAlpha>();
        sp = alphaTween.GetComponent<UISprite>();
        // Sized to the screen plus 100 on each axis, e.g. 1280x720 becomes 1380x820.
        sp.transform.localScale = new Vector3(Screen.width + 100, Screen.height + 100, sp.transform.localScale.z);
        // The tween's callWhenFinished names set in Play resolve to methods on this object.
        alphaTween.eventReceiver = this.gameObject;
        centerLa = transform.Find("CenterLabel").GetComponent<UILabel>();
        bottomLa = transform.Find("Anchor/BottomLabel").GetComponent<UILabel>();
        centerLa.text = string.Empty;
        bottomLa.text = string.Empty;
        centerLa.gameObject.SetActive(false);
        bottomLa.gameObject.SetActive(false);
	}
	// Update is called once per frame
	void Update ()
    {
        // Idle until a node is set and StartTalk has set isStart.
        if (null != curNode && isStart) 
        {
            if (isTalk)
            {
                if (!SoundPlaying)
                {
                    // Each line runs in three phases: wait curSoundDelyTime, play the sound once,
                    // then count talkTime down and advance. For example, soundDely 0.5 and
                    // PlayTalk returning 2.0 give a 0.5 s wait, then 2.0 s, then nextTalk.
                    if (talkTime > 0)
                    {
                        talkTime -= Time.deltaTime;
                        if (talkTime <= 0)
                        {
                            nextTalk();
                        }
                    }
                    else if (curSoundDelyTime <= 0 && curTalkData.soundUse == false)
                    {
                        // Marked before playing so the sound starts only once. curTalkData is a
                        // DeepCopy, so the entry in the node's list is not changed.
                        curTalkData.soundUse = true;
                        talkTime = Main.audioMgr.PlayTalk(curTalkData.soundId, true);
                        if (talkTime <= 0.0f)
                        {
                            // A non-positive result from PlayTalk falls back to a fixed 3-second
                            // display.
                            talkTime = 3.0f;
                        }
                        else
                        {
                            Main.talkMgr.talkSoundFinish += OneTalkOver;
                        }
                        // This one sound id gets 3 extra seconds on screen.
                        if (curTalkData.soundId == "32_226")
                        {
                            talkTime += 3.0f;
                        }
                    }
                    else
                    {
                        curSoundDelyTime -= Time.deltaTime;
                    }
                }
            }
            else
            {
                // Centre-caption branch: durationTime starts from node.times.
                durationTime -= Time.deltaTime;
                if (durationTime <= 0 && talkOver == false)
                {
                    talkOver = true;
                    FinishTalk();
                }
            }
        }
	}
    /// <summary>
    /// 设置消失和出现
    /// </summary>
    /// <param name="isOut"></param>
    /// <param name="time"></param>
    public void Play(bool isOut, float time)
    {
        // The size is reapplied here for "bf_bg", so it follows the screen size at play time, not
        // at Awake.
        if (sp.spriteName == "bf_bg") 
        {
            sp.transform.localScale = new Vector3(Screen.width + 100, Screen.height + 100, sp.transform.localScale.z);
        }
        if (isOut)
        { // 消失

            // Fade out: the labels are hidden at once, and TweenOver runs when the tween ends.
            alphaTween.from = 1;
            alphaTween.to = 0.001f;
            centerLa.gameObject.SetActive(false);
            bottomLa.gameObject.SetActive(false);
            alphaTween.callWhenFinished = "TweenOver";
        }
        else
        {

            // Fade in: BianHei runs when the tween ends.
            alphaTween.from = 0.001f;
            alphaTween.to = 1;
            alphaTween.callWhenFinished = "BianHei";
        }
        alphaTween.duration = time; 
        alphaTween.Play(true);
        alphaTween.Reset();
    }

    private void TweenOver()
    {
        // Destroys the grandparent, so this object must sit two levels below the overlay root.
        Destroy(this.transform.parent.parent.gameObject);
    }

    private void BianHei() // 当tween结束后调用 来进行下一步操作
    {
        // Talk starts only after a fade-in, i.e. a tween whose target alpha is 1.
        if (alphaTween.to == 1)
        {
            centerLa.gameObject.SetActive(true);
            bottomLa.gameObject.SetActive(true);
            StartTalk();
        }
    }
   
   /// <summary>
   /// 外部传入数据接口
   /// </summary>
   /// <param name="node"></param>
    public void SetStartTalkData(MainTaskNode node, bool notdel = false)
    {  
        // If the previous call kept the overlay, StartTalk runs here directly instead of waiting
        // for BianHei.
        preIsNotDel = isNotDel;
        isNotDel = notdel;
        curNode = node;// 记录此剧情的全部数据
        curNodeId = curNode.id;
        // An empty allNodeStr3 falls back to the "bf_bg" sprite, which is then stretched to cover
        // the screen.
        if (node.allNodeStr3 != string.Empty)
        { 
            SetBGSpriteName(node.allNodeStr3);
        }
        else
        {
            SetBGSpriteName("bf_bg");
        }
        if (preIsNotDel) 
        {
            StartTalk();
        }
    }
    /// <summary>
    /// 开始对白
    /// </summary>
    void StartTalk()
    {
        isStart = true;
        centerLa.text = string.Empty;
        bottomLa.text = string.Empty;
        // A bottom-type node with an empty talkList leaves isTalk false. Update then takes the
        // duration branch with durationTime 0 and calls FinishTalk on the next frame.
        if (curNode.talkType == TalkWordType.bottom)
        {
            if (curNode.talkList.Count > 0)
            {
                isTalk = true;
                nextTalk();
            }
        }
        else
        {
            durationTime = curNode.times;
            SetCenterLabelText(Main.languageMgr.GetText(curNode.allNodeStr));
        }
    }

    void nextTalk()
    {
        // Shows the line at curTalkNum and advances the index. Past the last line it finishes the
        // whole node.
        if (curTalkNum < curNode.talkList.Count)
        {
            talkTime = 0;
            // Copied so per-play flags such as soundUse do not change the node's stored data.
            curTalkData = curNode.talkList[curTalkNum].DeepCopy();
            curSoundDelyTime = curTalkData.soundDely;


            SetBottomLabelText(Main.languageMgr.GetText(curTalkData.msgKey));
            curTalkNum++;
        }
        else
        {
            FinishTalk();
        }
    }

    void OneTalkOver()
    {
        // The handler removes itself, so it fires at most once per subscription.
        Main.talkMgr.talkSoundFinish -= OneTalkOver;
    }

    private void FinishTalk()
    {
        if (SoundPlaying)
        {
            Main.talkMgr.talkSoundFinish -= OneTalkOver;
            Main.audioMgr.StopTalk();
        }
        // Any break type on the task manager's breakTaskCs is reset to none before moving on.
        if (BreakTaskType.none != Main.taskMgr.breakTaskCs.getBreakType())
        {
            Main.taskMgr.breakTaskCs.SetBreakType(BreakTaskType.none);
        }
        if (!isNotDel) 
        {
            FightUIInterface.ClearScreenBlack();
        }
        // All state is reset before GoNext, leaving this object idle. curNodeId is not cleared, so
        // GoNext still gets the finished node's id.
        isStart = false;
        durationTime = 0;
        curTalkData = null;
        curNode = null;// 记录此剧情的全部数据
        curSoundDelyTime = 0;//当前句播放延迟时间
        talkTime = 0;
        isTalk = false;
        curTalkNum = 0; // 对白剧情数
        SoundPlaying = false;
        talkOver = false;
        Main.taskMgr.GoNext(curNodeId, string.Empty);
    }
    /// <summary>
    /// 设置中心对白
    /// </summary>
    /// <param name="msg"></param>
    public void SetCenterLabelText(string msg)
    {
        centerLa.text = msg;
    }
    /// <summary>
    /// 设置底部对白
    /// </summary>
    /// <param name="msg"></param>
    public void SetBottomLabelText(string msg)
    {
        bottomLa.text = msg;
    }
    /// <summary>
    /// 设置背景图
    /// </summary>
    /// <param name="iconName"></param>
    public void SetBGSpriteName(string iconName = "bf_bg")
    {
        sp.spriteName = iconName;
        // MakePixelPerfect sets the native sprite size, so the "bf_bg" case rescales it afterwards
        // to cover the screen.
        sp.MakePixelPerfect();
        if (iconName == "bf_bg") 
        {
            sp.transform.localScale = new Vector3(Screen.width + 100, Screen.height + 100, sp.transform.localScale.z);

        }
    }
}
