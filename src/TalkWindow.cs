/*
 * Dialogue box for NPC talk. GetShowTlakMSG starts a sequence of OneDuihua entries and shows the
 * first one. After that, Update, the audio manager's talkSoundFinish event, SoundFinish or
 * BreakOneTalk advance it through NextDiogue, until StopTalk or BreakTalk ends it and tells the
 * talk manager. countIndex is zero when no sequence is running; otherwise it is the index of the
 * next entry. Text shows with a typewriter effect in OnGUI, and spans wrapped in "$" are drawn
 * green. OpenSetTalkMessage gives a separate timed message that closes itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class TalkWindow : MonoBehaviour
{
    private UILabel uiNPCName;
    private UISprite uiNPCHead;
    private UILabel uiTalkMsg;
    private DynamicCreateLabel uiTalkOption;

    private string fullText;
    private string mText;
    /// <summary>
    /// Number of fullText characters shown so far; OnGUI advances it one character, or one whole
    /// colour-tagged span, at a time.
    /// </summary>
    private int mOffset;
    /// <summary>
    /// Time.time at or after which OnGUI may reveal the next character.
    /// </summary>
    private float mNextChar;
    private bool flag;
    private int countIndex;
    private NPCInfo infoNpc;
    /// <summary>
    /// When true, StopTalk leaves the window open after the last entry.
    /// </summary>
    private bool bDisplayTalkEnd;

    private List<OneDuihua> TalkList;
    private OneDuihua CurOneTalk;
    private Actor CurActor;
    private TalkWindowType tkType;
    private TypewriterEffect tweenFont;
    private UISprite bgSprite;
    public int talkTimeEffect = 1;
    private bool isXiHuTalk;
    private float xihuTalkTimeCount;
    private float showTalkTime;
    /// <summary>
    /// Seconds left before an entry without a usable sound moves on by itself; zero means Update is
    /// not counting down.
    /// </summary>
    private float WaiterATalkTime = 0;
    /// <summary>
    /// Character length of each green-tagged span in fullText, in order, so OnGUI can skip over
    /// each span as a whole.
    /// </summary>
    private ArrayList arrColor = new ArrayList();
    private bool breakOneTalk = false;
    private string showname = string.Empty;
    private string xihuTalkMsg;
    private string xihuTalkName;

    void Awake()
    {
        transform.localPosition = new Vector3(0, 0, 0);
        Transform[] myList = GetComponentsInChildren<Transform>();

        foreach (Transform trans in myList)
        {
            switch (trans.name)
            {
                case "NPCname":
                    uiNPCName = trans.GetComponent<UILabel>();
                    break;
                case "BigHeadImage":
                    uiNPCHead = trans.GetComponent<UISprite>();
                    break;
                case "NPCTalk":
                    uiTalkMsg = trans.GetComponent<UILabel>();
                    break;
                case "TalkOption":
                    uiTalkOption = trans.GetComponent<DynamicCreateLabel>();
                    uiTalkOption.InitAwake();
                    break;
                case "BGSprite (dh_1)":
                    bgSprite = trans.GetComponent<UISprite>();
                    break;
            }
        }

        // ClearData calls SetTalkMsg, which clears uiTalkMsg, so the lookup loop above must have
        // found that label first.
        ClearData();
        bgSprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// 清理談話框資料
    /// </summary>
    private void ClearData()
    {
        SetCurrentNPCName(string.Empty);
        SetNPCHead(string.Empty);
        SetTalkMsg(string.Empty);
        this.showname = string.Empty;
        // Dropping TalkList makes a later NextDiogue return early.
        if (TalkList != null) TalkList = null;
        CurActor = null;
        CurOneTalk = null;
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        tkType = TalkWindowType.none;
        gameObject.SetActive(false);
    }

    public void OpenSetTalkMessage(string name, string msg, float showTime)
    {
        xihuTalkMsg = msg;
        xihuTalkName = name;
        showTalkTime = showTime;
        ShowTalkText();
    }


    private void ShowTalkText()
    {
        // The timed message does not use countIndex; Update closes it once more than showTime
        // seconds have passed since this call.
        isXiHuTalk = true;
        xihuTalkTimeCount = 0;
        Open();
        TalkMessage(xihuTalkMsg, xihuTalkName, String.Empty);
    }

    void Update()
    {
        if (isXiHuTalk)
        {
            // Checked before the time is added, so closing happens on the first frame after the
            // elapsed total goes over showTalkTime.
            if (xihuTalkTimeCount > showTalkTime)
            {
                isXiHuTalk = false;
                Close();
            }
            xihuTalkTimeCount += Time.deltaTime;
        }

        // Everything below runs only while a dialogue sequence is active.
        if (countIndex <= 0) return;
        if (this.breakOneTalk)
        {
            this.breakOneTalk = false;
            NextDiogue();
            return;
        }
        if (WaiterATalkTime > 0f)
        {
            WaiterATalkTime -= Time.deltaTime;
            if (WaiterATalkTime <= 0f)
            {
                NextDiogue();
                return;
            }
        }
        if (CurOneTalk != null)
        {
            // An entry with a sound plays it once soundDely reaches zero. If PlayTalk returns a
            // length of zero or less, a text-length timer is started instead. Otherwise nothing
            // counts down here and the talkSoundFinish event moves the dialogue on.
            if (CurOneTalk.soundId != String.Empty)
            {
                if (CurOneTalk.soundDely <= 0f && !CurOneTalk.soundUse)
                {
                    float ftime1 = Main.audioMgr.PlayTalk(CurOneTalk.soundId, true);
                    if (ftime1 <= 0f) WaiterATalkTime = GetMsgWaitTime();
                    CurOneTalk.soundUse = true;
                }
                CurOneTalk.soundDely -= Time.deltaTime;
            }
            else if (WaiterATalkTime <= 0f) WaiterATalkTime = GetMsgWaitTime();

            if (CurOneTalk.animationId != "none")
            {
                if (CurOneTalk.animationDely <= 0f && !CurOneTalk.animationUse)
                {
                    // If a timer is running and the animation is longer, the timer is extended to
                    // the animation length plus 0.6 s so the clip can finish. When the sound is
                    // moving the dialogue on, no timer is running and the animation length is
                    // ignored.
                    float ftime = CurActor.aniCtrl.Play(CurOneTalk.animationId);
                    CurOneTalk.animationUse = true;
                    if (WaiterATalkTime > 0f && ftime > WaiterATalkTime)
                    {
                        WaiterATalkTime = ftime + .6f;
                    }
                }
                CurOneTalk.animationDely -= Time.deltaTime;
            }
        }
    }

    private float GetMsgWaitTime()
    {
        string msg = Main.languageMgr.GetText(CurOneTalk.msgKey);
        int index = msg.Length;
        float time = 0;
        if (index <= 6)
        {
            time = 3f;
        }
        else
        {
            // Three seconds, plus one more for each full seven characters over six, since the
            // division is by integers: 20 characters give 3 + 14/7 = 5, and 10 give 3 + 4/7 = 3.
            time = 3f + (index - 6) / 7;
        }
        return time;
    }

    public void SoundFinish()
    {
        if (this.gameObject.activeSelf)
        {
            // The event can fire after the window has closed; this guard keeps it from advancing a
            // hidden dialogue.
            NextDiogue();
        }
    }

    public void BreakOneTalk()
    {
        this.breakOneTalk = true;
    }

    public void NextDiogue()
    {
        // Resets the timer and stops any playing voice, so the old entry's sound cannot overlap
        // the next one.
        this.WaiterATalkTime = 0;
        Main.audioMgr.StopTalk();
        if (TalkList == null)
        {
            return;
        }

        int c = TalkList.Count;
        // countIndex is the next index to show, so reaching Count means the last entry is already
        // up.
        if (c == countIndex)
        {
            StopTalk();
        }
        else
        {
            // Update decrements delays and sets used flags on CurOneTalk, so it is taken from
            // DeepCopy instead of the list entry.
            CurOneTalk = TalkList[countIndex].DeepCopy();
            countIndex++;
            // Uses infoNpc.szName as the fallback name; TalkMessage puts showname in its place
            // whenever showname is not empty.
            TalkMessage(Main.languageMgr.GetText(CurOneTalk.msgKey), infoNpc.szName, infoNpc.szIcon);
        }
    }

    /// <summary>
    /// 停止播放談話框
    /// </summary>
    public void StopTalk()
    {
        countIndex = 0;
        ClearData();
        if (!bDisplayTalkEnd)
        {
            Close();
        }
        // Removes the handler added in GetShowTlakMSG so the next sequence does not get it twice.
        Main.talkMgr.talkSoundFinish -= NextDiogue;
        Main.talkMgr.EndTalk();
    }

    /// <summary>
    /// 停止播放對話框
    /// </summary>
    public void BreakTalk()
    {
        // Does nothing when no sequence is running. Otherwise it puts the actor back to standing,
        // cuts the voice and always closes, whatever bDisplayTalkEnd says.
        if (countIndex != 0)
        {
            CurActor.aniCtrl.Stand();
            Main.audioMgr.StopTalk();
            countIndex = 0;
            ClearData();
            Close();
            // As StopTalk does, so the next dialogue adds the handler only once.
            Main.talkMgr.talkSoundFinish -= NextDiogue;
            Main.talkMgr.EndTalk();
        }
    }

    /// <summary>
    /// 獲取對話訊息
    /// </summary>
    public void GetShowTlakMSG(bool flg, List<OneDuihua> talkList, string npcid, string npcname)
    {
        tkType = TalkWindowType.talk;
        uiTalkOption.gameObject.SetActive(false);
        bgSprite.gameObject.SetActive(false);
        // If the NPC or actor lookup fails, the method returns before countIndex passes zero and
        // before the handler is added, so Update stays idle.
        infoNpc = Main.dataMgr.npcData.GetNPCInfo(GameData.ReadInt(npcid));
        if (infoNpc == null)
        {
            return;
        }
        TalkList = talkList;
        countIndex = 0;
        CurOneTalk = TalkList[0].DeepCopy();

        int actorID = GameData.ReadInt(npcid);

        ArrayList arrList = Main.actorMgr.GetTaskActorsFromID(actorID);
        if (arrList.Count != 0)
        {
            CurActor = (Actor)arrList[0];
        }
        else
        {
            Debug.LogError(Main.languageMgr.GetText("noNpc") + actorID);
            return;
        }

        // 自訂名稱傳給這邊，不用名稱 表為空字串 不是就直接呼叫名稱
        showname = string.Empty;
        string strName = Main.languageMgr.GetText(npcname);
        if (npcname == String.Empty || strName == String.Empty || strName == "BAD KEY" || strName == "INIT FAIL")
        {
            showname = CurActor.attrCtrl.GetName();
        }
        else
        {
            showname = strName;
        }

        Main.talkMgr.talkSoundFinish += NextDiogue;
        TalkMessage(Main.languageMgr.GetText(CurOneTalk.msgKey), showname, infoNpc.szIcon);
        // Entry 0 is already shown, so countIndex becomes 1 and the next NextDiogue shows entry 1.
        countIndex++;
        bDisplayTalkEnd = flg;
    }

    /// <summary>
    /// 建立選項
    /// </summary>
    public void CreateLabelObject(string ShowMsg, string npcid, string name)
    {
        tkType = TalkWindowType.option;
        uiTalkMsg.gameObject.SetActive(false);
        uiTalkOption.gameObject.SetActive(true);
        bgSprite.gameObject.SetActive(true);
        uiTalkOption.CreateLabelObject(ShowMsg, npcid, name);
    }

    /// <summary>
    /// 獲取對話框類型
    /// </summary>
    /// <returns></returns>
    public TalkWindowType GetTalkType()
    {
        return tkType;
    }

    /// <summary>
    /// 更新對話框訊息
    /// </summary>
    private void TalkMessage(string msg, string name, string headName)
    {
        // showname is set only by GetShowTlakMSG and cleared by ClearData, so while it is set it
        // overrides every later name passed in.
        if (showname != string.Empty)
        {
            name = showname;
        }
        // The name must be set before SetTalkMsg, which reads uiNPCName.text to build the "name:"
        // prefix.
        SetCurrentNPCName(name);
        SetNPCHead(headName);
        SetTalkMsg(msg);
    }

    /// <summary>
    /// 更新人名
    /// </summary>
    /// <param name="npcName"></param>
    public void SetCurrentNPCName(string npcName)
    {
        uiNPCName.text = npcName;
    }

    /// <summary>
    /// 更新頭像
    /// </summary>
    /// <param name="headName"></param>
    public void SetNPCHead(string headName)
    {
        uiNPCHead.spriteName = headName;
        uiNPCHead.MakePixelPerfect();
    }

    /// <summary>
    /// 更新文字
    /// </summary>
    /// <param name="msg"></param>
    public void SetTalkMsg(string msg)
    {
        ClearFontTween();
        if (msg == string.Empty)
        {
            return;
        }

        fullText = uiNPCName.text + ":" + msg;
        string tempmsg = fullText;
        string outMsg = tempmsg;

        ArrayList arr = new ArrayList();
        // Takes "$" in pairs, splitting the text into plain and marked pieces. With name "A" and
        // message "go $here$ now", arr is ["A:go ", "here", " now"].
        while (tempmsg.Contains("$"))
        {
            arr.Add(tempmsg.Substring(0, tempmsg.IndexOf("$")));
            tempmsg = tempmsg.Substring(tempmsg.IndexOf("$") + 1, tempmsg.Length - tempmsg.IndexOf("$") - 1);

            arr.Add(tempmsg.Substring(0, tempmsg.IndexOf("$")));
            tempmsg = tempmsg.Substring(tempmsg.IndexOf("$") + 1, tempmsg.Length - tempmsg.IndexOf("$") - 1);

            if (!tempmsg.Contains("$"))
            {
                arr.Add(tempmsg);
            }
        }
        // With no "$", the text is used unchanged; otherwise it is rebuilt from the pieces below.
        outMsg = arr.Count > 0 ? string.Empty : outMsg;

        arrColor.Clear();
        for (int i = 0; i < arr.Count; i++)
        {
            string strMsg = (string)arr[i];

            // Odd positions are the marked pieces. In the example above, "here" becomes
            // "[00ff00]here[-]", and arrColor gets 15.
            if (i % 2 == 1)
            {
                string str = "[" + "00ff00" + "]" + strMsg + "[-]";
                outMsg += str;
                arrColor.Add(str.Length);
            }
            else
            {
                outMsg += strMsg;
            }
        }

        fullText = outMsg;

        uiTalkMsg.gameObject.SetActive(true);
    }


    #region 內部方法

    /// <summary>
    /// 打字機效果中的打字文字
    /// </summary>
    private void OnGUI()
    {
        // Each reveal waits 1/talkTimeEffect seconds, and talkTimeEffect is kept at least 1. With
        // talkTimeEffect 4, characters come every 0.25 s; after '.', '!', '?' or a newline the
        // wait is 1 s.
        if (mOffset < fullText.Length && mNextChar <= Time.time)
        {
            talkTimeEffect = Mathf.Max(1, talkTimeEffect);
            float scale = 1f / talkTimeEffect;
            char c = fullText[mOffset];

            if (c == '.' || c == '\n' || c == '!' || c == '?')
                scale *= 4f;

            // At a '[' with spans still recorded, the whole tagged span is revealed in one step,
            // so no half-typed colour tag is ever shown.
            if (c == '[' && arrColor.Count > 0)
            {
                mOffset += (int)arrColor[0];
                arrColor.RemoveAt(0);
            }
            else
            {
                mOffset++;
            }

            mNextChar = Time.time + scale;
            mText = fullText.Substring(0, mOffset);
            uiTalkMsg.text = mText;
        }
    }

    /// <summary>
    /// 清理打字機效果
    /// </summary>
    private void ClearFontTween()
    {
        // Resetting mOffset and fullText together stops OnGUI until SetTalkMsg gives it new text.
        mNextChar = 0;
        mOffset = 0;
        fullText = string.Empty;
        mText = string.Empty;
        uiTalkMsg.text = string.Empty;
    }
    #endregion
}
