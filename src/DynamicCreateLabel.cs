/*
 * Shows up to four NPC dialogue choices and reports which one the player picks. InitAwake must run
 * before anything else. It caches the grid, hides the NPC speech background, and stores each child
 * row in talkList under a numeric key taken from its name, with hover and click handlers on the
 * row's NormalBG sprite. Each CreateLabelObject call fills the next row in TalkIndex order (0 to
 * 3). The first call also sets the NPC head, the name and the lead-in line, and restarts
 * delayTime. Once Update has counted delayTime down, a click resets the rows, closes talkWindow
 * and passes the choice's number to Main.talkMgr.SetOptionFriendly.
 */
using UnityEngine;
using System.Collections;
/*
 * 动态创建一段文本
 * 用于创建NPC对话的选项
 */
public class DynamicCreateLabel : MonoBehaviour 
{
    public TalkWindow talkWindow;//与NPC对话的窗口
    public UISprite NPCHead;
    public UILabel npcname;
    private UIGrid myGrid;

    private int TalkIndex = 0;//第几句对话

    /// <summary>
    /// NPC说话的背景,初始化时关闭显示
    /// </summary>
    private GameObject backgroundObj;

    private UILabel preTalkLa;

    private float delayTime = 0.3f;
    //对话用到的所有UILabel
    private Hashtable talkList = new Hashtable();

    public void InitAwake() {

        myGrid = transform.GetComponent<UIGrid>();
        backgroundObj = transform.parent.Find("PreTalkUI").gameObject;
        preTalkLa = backgroundObj.transform.Find("Label").GetComponent<UILabel>();
        backgroundObj.SetActive(false);

        for (int i = 0; i < transform.childCount; i++) { 
            Transform mTra = transform.GetChild(i);

            TalkChooseTable itemTab = new TalkChooseTable();
            // The key is everything after the first seven characters of the child's name; an
            // eight-character name ending in "2" gives key 2. The suffix must parse as an int, and
            // keys must be unique because Hashtable.Add rejects duplicates.
            int mLableIndex = int.Parse(mTra.name.Substring(7,mTra.name.Length - 7));
            itemTab.bgSp = mTra.Find("NormalBG").GetComponent<UISprite>();
            itemTab.bgSp.enabled = false;
            itemTab.talkLa = mTra.Find("MyTalkLabel").GetComponent<UILabel>();
            itemTab.talkUIObj = mTra.gameObject;
            // The handlers sit on the NormalBG child, not on the row itself, so OnClickBG climbs
            // to the parent to get the row's name.
            UIEventListener listener = UIEventListener.Get(itemTab.bgSp.gameObject);
            listener.onClick += OnClickBG;
            listener.onHover += OnHoverBG;

            //教材放入对象组
            talkList.Add(mLableIndex,itemTab);
            itemTab.talkUIObj.SetActive(false);
        }
    }

    private void OnHoverBG(GameObject go,bool state) {
        go.GetComponent<UISprite>().enabled = state;
    }

    //用于在点击对话选择项，标签的响应函数
    private void OnClickBG(GameObject go) {
        go.GetComponent<UISprite>().enabled = false;
        CurrentClickObj(go.transform.parent.name);
    }

    void Update() {
        // The countdown may end slightly below zero; CurrentClickObj ignores clicks only while it
        // is still above zero.
        if (delayTime >= 0) {
            delayTime -= Time.deltaTime;
        }
    }
    
    /// <summary>
    /// 初始化对话，在说话的时候实例化对话的UILable
    /// </summary>
    /// <param name="ShowMsg"></param>
    public void CreateLabelObject(string ShowMsg,string npcid,string name)
    {
        TalkChooseTable labTable = null;

        // Keys 0 to 3 must exist in talkList. Once four choices are shown, further calls fall to
        // default and change nothing until a click resets TalkIndex.
        switch (TalkIndex) { 
        case 0:
                labTable = (TalkChooseTable)talkList[0];
                delayTime = 0.3f;
                NPCHead.spriteName = npcid;
                npcname.text = name;
                NPCHead.MakePixelPerfect();
                preTalkLa.text = Main.talkMgr.GetEndTalkMsg();
                break;
        case 1:
                labTable = (TalkChooseTable)talkList[1];
                break;
        case 2:
                labTable = (TalkChooseTable)talkList[2];
                break;
        case 3:
                labTable = (TalkChooseTable)talkList[3];
                break;
        default: return;
        }

        labTable.talkLa.text = ShowMsg;
        labTable.talkUIObj.SetActive(true);
        backgroundObj.SetActive(true);
        TalkIndex++;
        myGrid.repositionNow = true;
    }

    //对话选择按钮的响应函数
    public void CurrentClickObj(string ClickMeName){
        if (delayTime > 0) {
            return;
        }
        TalkIndex = 0;
        SetTalkLabelActive(false);
        gameObject.SetActive(false);
        if (talkWindow != null) {
            talkWindow.Close();
        }
        
        // Only the last character of the row name is used, so choices are single digits; a row
        // named with a trailing "3" reports 3.
        int clickIndex = int.Parse(ClickMeName.Substring(ClickMeName.Length - 1, 1));
        //载入选择完选项后返回的话语段落表的index
        Main.talkMgr.SetOptionFriendly(clickIndex);
    }
    private void SetTalkLabelActive(bool isShow) { 
        // Looks rows up by key 0 to Count-1, so the keys must run contiguously from 0.
        for (int i = 0; i < talkList.Count; i++) { 
            TalkChooseTable labTable = (TalkChooseTable)talkList[i];
            labTable.talkUIObj.SetActive(isShow);
        }
        backgroundObj.SetActive(isShow);
    }

    /// <summary>
    /// Counts characters above code 255 as two and all others as one; "ab" followed by one CJK
    /// character gives 4.
    /// </summary>
    private int GetStringLength(string str)
    {
        int value = 0;
        for (int i = 0; i < str.Length; i++)
        {
            if (str.ToCharArray()[i] > 255)
            {
                value += 2;
            }
            else
            {
                value++;
            }
        }
        return value;
    }
}

/// <summary>
/// Holds the hover background, text label and root object of one choice row.
/// </summary>
public class TalkChooseTable
{
    public UISprite bgSp;
    public UILabel talkLa;
    public GameObject talkUIObj;
}
