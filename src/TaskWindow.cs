/*
 * Runs a task window with two pages, a list of current tasks and a list of finished tasks. While
 * the window is open, its own button in a shared row of title buttons shows as selected. InitAwake
 * must run first: it finds both child list controllers, starts them, and indexes the title buttons
 * by the number in each child's name. Open shows the window and calls SetTaskActive. SetTaskActive
 * switches pages by comparing the toggle button's label with localized strings, so the label text
 * is what records which page comes next.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Task window.
/// 侠义任务窗口
/// </summary>
public class TaskWindow : MonoBehaviour
{
    private CurrentTaskManage currTaskMain;//当前任务列表控制脚本

    private FinishTaskManage endTaskMain;//已完成任务列表控制脚本

    private GameObject currTaskUI; //当前任务窗口

    private GameObject endTaskUI; //已完成任务窗口

    /// <summary>
    /// This label also holds the page state. Its text names the page that the next SetTaskActive
    /// call will show.
    /// </summary>
    private UILabel taskStateLa;//当前窗口状态

    /// <summary>
    /// Title buttons keyed by the integer parsed from each child name. SetGameTitleState reads them
    /// by the keys 0 to Count-1.
    /// </summary>
    private Hashtable imgBtnList = new Hashtable();

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitAwake()
    {
        transform.localPosition = Vector3.zero;

        currTaskMain = transform.Find("CurrentTaskUI").GetComponent<CurrentTaskManage>();
        endTaskMain = transform.Find("FinishTaskUI").GetComponent<FinishTaskManage>();

        endTaskMain.InitAwake();
        currTaskMain.InitAwake();

        currTaskUI = transform.Find("CurrentTaskUI").gameObject;
        endTaskUI = transform.Find("FinishTaskUI").gameObject;
        taskStateLa = transform.Find("ChangeTaskButton/Label").GetComponent<UILabel>();

        Transform titleTrans = transform.Find("PublicBG/UITitleAnchor/UITitle").GetComponent<Transform>();

        for (int i = 0; i < titleTrans.childCount; i++)
        {
            Transform mTrans = titleTrans.GetChild(i);
            // Drops the first five characters of the name and parses the rest, so five letters
            // followed by 3 gives key 3. A name with no numeric tail makes int.Parse throw, and a
            // repeated number makes Hashtable.Add throw.
            int num = int.Parse(mTrans.name.Substring(5, mTrans.name.Length - 5));
            imgBtnList.Add(num, mTrans.Find("Image Button").GetComponent<UIImageButton>());
        }
    }

    /// <summary>
    /// 设置菜单栏按钮的状态
    /// </summary>
    private void SetGameTitleState(bool flg)
    {
        for (int i = 0; i < imgBtnList.Count; i++)
        {
            UIImageButton mButton = (UIImageButton)imgBtnList[i];
            // Only key 4 is this window's button. It is disabled and shown pressed while the
            // window is open, and restored on close. Every button is made pixel-perfect either
            // way.
            if (i == 4)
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
    /// 打开任务窗口
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
        currTaskMain.Display();
        SetGameTitleState(true);
        // Setting the label to the "go current" text first makes SetTaskActive take its first
        // branch, so Open always lands on the current-task page.
        taskStateLa.text = Localization.Localize("TaskWindow-goCurrTask");
        SetTaskActive();
    }
    /// <summary>
    /// 关闭任务窗口
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
        SetGameTitleState(false);
    }
    /// <summary>
    /// 设置当前任务是还是已完成任务及UI可见情况
    /// </summary>
    public void SetTaskActive()
    {
        if (taskStateLa.text == Localization.Localize("TaskWindow-goCurrTask"))
        {
            currTaskMain.Display();
            currTaskUI.SetActive(true);
            endTaskUI.SetActive(false);
            // After the current page is shown, the label switches to the "go finished" text, so
            // the next toggle shows finished tasks.
            taskStateLa.text = Localization.Localize("TaskWindow-goEndTask");
        }
        else
        {
            currTaskUI.SetActive(false);
            endTaskUI.SetActive(true);
            endTaskMain.Display();
            taskStateLa.text = Localization.Localize("TaskWindow-goCurrTask");
        }
    }
}
