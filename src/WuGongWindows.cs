/*
 * Runs a martial-arts tab window with a list of role heads on the left, a skill grid run by
 * WuGongManage, and a label showing the main actor's skill points. InitAwake sets up the head list
 * to call FlushWuGongData on this object by name, and passes this window to the grid. Open
 * redisplays the list and reselects the role that was selected when the window last closed, if it
 * is still in the troops. It then shows the grid and refreshes the point label.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 武功UI选项卡
/// 
/// </summary>
public class WuGongWindows : MonoBehaviour
{
    private Hashtable imgBtnList = new Hashtable();

    /// <summary>
    /// Role head list. Its eventReceiver and callWhenFinished fields are set in InitAwake so that
    /// it calls back into this window.
    /// </summary>
    private UIRoleHeadList actorlist;

    private UILabel lingWuLa;

    [HideInInspector]
    public WuGongManage wugongObj;
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitAwake()
    {
        transform.localPosition = Vector3.zero;


        Transform titleTrans = transform.Find("PublicBG/UITitleAnchor/UITitle").GetComponent<Transform>();

        for (int i = 0; i < titleTrans.childCount; i++)
        {
            Transform mTrans = titleTrans.GetChild(i);
            int num = int.Parse(mTrans.name.Substring(5, mTrans.name.Length - 5));
            imgBtnList.Add(num, mTrans.Find("Image Button").GetComponent<UIImageButton>());
        }

        lingWuLa = transform.Find("WuGongPointAnchor/WuGongPoint/SkillPointLabel").GetComponent<UILabel>();

        lingWuLa.text = string.Empty;
        actorlist = transform.Find("Left/ActorList").GetComponent<UIRoleHeadList>();
        actorlist.InitAwake();
        actorlist.eventReceiver = gameObject;
        actorlist.isWuGongWnd = true;
        // The callback is a method name looked up on eventReceiver, so renaming FlushWuGongData
        // requires changing this string too.
        actorlist.callWhenFinished = "FlushWuGongData";

        wugongObj = transform.Find("WuGongAnchor/WuGongUI/WuGongGrid").GetComponent<WuGongManage>();
        wugongObj.InitAwake(this);
    }

    /// <summary>
    /// 设置菜单栏按钮的状态
    /// </summary>
    private void SetGameTitleState(bool flg)
    {
        for (int i = 0; i < imgBtnList.Count; i++)
        {
            UIImageButton mButton = (UIImageButton)imgBtnList[i];
            // Key 2 is this window's own title button.
            if (i == 2)
            {
                if (flg)
                {
                    mButton.enabled = false;
                    mButton.target.spriteName = mButton.pressedSprite;
                }
                else
                {
                    mButton.enabled = true;
                    mButton.target.spriteName = mButton.normalSprite;
                }
            }
            mButton.target.MakePixelPerfect();
        }
    }

    /// <summary>
    /// 打开武功选项卡
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
        SetGameTitleState(true);

        // The callback name stays empty while Open redisplays and reselects, and is restored at
        // the end, so those steps run with no callback name set.
        actorlist.callWhenFinished = string.Empty;
        actorlist.Display();
        if (actorlist.saveCloseObj != null && actorlist.isRoleInTroops())
        {
            actorlist.isSaveOpen = true;
            actorlist.OnSelectedActor(actorlist.saveCloseObj);
            // Display(true) follows a reselected saved role. Display(false) is used when there is
            // none and on each later selection callback.
            wugongObj.Display(true);
        }
        else
        {
            wugongObj.Display(false);
        }
        FlushSkillPoint();
        actorlist.callWhenFinished = "FlushWuGongData";
    }

    public void FlushWuGongData()
    {
        wugongObj.Display(false);
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
        SetGameTitleState(false);
        // Closing also clears the grid's skill data, so each Open builds it again.
        wugongObj.ClearSkillData();
    }

    /// <summary>
    /// 刷消灵悟点数
    /// </summary>
    public void FlushSkillPoint()
    {
        Actor major = Main.actorMgr.GetMajor();
        // Appends the SkillPoint attribute of the main actor to the localized prefix, so a value
        // of 3 appears as the prefix text followed by 3.
        lingWuLa.text = Localization.Localize("WuGongWindow-LingWuDian") + major.attrCtrl.GetAttribute(AttributeType.SkillPoint) + string.Empty;
    }

    public void SetSkillActive(bool state)//设置武功显示与否
    {
        lingWuLa.gameObject.SetActive(state);
    }
}
