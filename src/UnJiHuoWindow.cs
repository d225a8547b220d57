/*
 * Runs a window with two code-entry forms. One is a deactivation form with a user name, a password
 * and a grid of code boxes. The other is a redemption form with its own grid of code boxes.
 * InitAwake indexes the title buttons and both grids by the number parsed from each child name,
 * and hooks each box's input event so that typing moves focus from box to box. The submit handlers
 * join the boxes' text in key order and pass it to the network manager. Open shows the
 * deactivation form only in the GameStart and MainMenu scenes, and the title bar only in other
 * scenes.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Un ji huo window.
/// 反激活游戏窗口
/// </summary>
public class UnJiHuoWindow : MonoBehaviour
{
    private string duiHuanText; //兑换文本

    private UIInput userInput; //用户名输入框
    private UIInput passWordInput; //密码输入框

    private string jiHuoStr;

    /// <summary>
    /// Holds the key of the box that focus moves to. It is set from the box that raised the latest
    /// input event.
    /// </summary>
    private int uiCount;

    private GameObject titleObj;
    private GameObject fanjihuoObj;

    private Hashtable imgBtnList = new Hashtable();

    private Hashtable jihuoList = new Hashtable();//激活输入框的集合

    private Hashtable duiHuanJiHuoList = new Hashtable();//兑换激活码输入框的集合

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitAwake()
    {
        transform.localPosition = Vector3.zero;

        Transform titleTrans = transform.Find("PublicBG/UITitleAnchor/UITitle").GetComponent<Transform>();
        titleObj = transform.Find("PublicBG/UITitleAnchor").gameObject;

        for (int i = 0; i < titleTrans.childCount; i++)
        {
            Transform mTrans = titleTrans.GetChild(i);
            int num = int.Parse(mTrans.name.Substring(5, mTrans.name.Length - 5));
            imgBtnList.Add(num, mTrans.Find("Image Button").GetComponent<UIImageButton>());
        }

        Transform redeemTrans = transform.Find("CenterAnchor/DuiHuanJiHuoUI/InputGrid");
        // Replaces the empty table from the field initializer with the one GetJiHuoList builds.
        duiHuanJiHuoList = GetJiHuoList(redeemTrans);

        userInput = transform.Find("BottomAnchor/UserNameUI/Input").GetComponent<UIInput>();
        passWordInput = transform.Find("BottomAnchor/PassWordUI/Input").GetComponent<UIInput>();
        Transform inputPanel = transform.Find("BottomAnchor/JiHuoMaUI/InputGrid");
        jihuoList = GetJiHuoList(inputPanel);
        fanjihuoObj = transform.Find("BottomAnchor").gameObject;

        // Must come after both grids are built, because it indexes into both tables.
        SetInputDefaultText();
    }


    /// <summary>
    /// 获取激活码集合
    /// </summary>
    private Hashtable GetJiHuoList(Transform mTrans)
    {
        Hashtable inputPanel = new Hashtable();
        for (int i = 0; i < mTrans.childCount; i++)
        {
            Transform grdTrans = mTrans.GetChild(i);
            // Box keys come from the name after its first five characters, in the same way as the
            // title buttons.
            int num = int.Parse(grdTrans.name.Substring(5, grdTrans.name.Length - 5));
            UIInput input = grdTrans.GetComponent<UIInput>();
            inputPanel.Add(num, input);

            UIEventListener listener = UIEventListener.Get(input.gameObject);

            // The parent's name picks the handler. Boxes under JiHuoMaUI move focus within
            // jihuoList, and all other grids move focus within duiHuanJiHuoList.
            if (mTrans.parent.name == "JiHuoMaUI")
            {
                listener.onInput += OnInputJiHuo;
            }
            else
            {
                listener.onInput += OnInputDuiHuan;
            }
        }
        return inputPanel;
    }

    /// <summary>
    /// 设置输入框，可以在这里设置输入框的一些属性
    /// </summary>
    private void SetInputDefaultText()
    {
        userInput.defaultText = string.Empty;
        passWordInput.defaultText = string.Empty;

        userInput.label.text = string.Empty;
        passWordInput.label.text = string.Empty;
        // Uses the same index for both grids. The redemption grid is therefore read with keys 0 to
        // jihuoList.Count-1.
        for (int i = 0; i < jihuoList.Count; i++)
        {
            UIInput input = (UIInput)jihuoList[i];
            input.defaultText = string.Empty;
            input.label.text = string.Empty;

            UIInput hhinput = (UIInput)duiHuanJiHuoList[i];
            hhinput.defaultText = string.Empty;
            hhinput.label.text = string.Empty;
        }
    }

    #region 激活UI界面回调

    //输入兑换激活码
    private void OnInputDuiHuan(GameObject go, string text)
    {
        SetJiHuoInputState(go, text, duiHuanJiHuoList);
    }

    /// <summary>
    /// 设置激活码的状态
    /// </summary>
    private void SetJiHuoInputState(GameObject go, string text, Hashtable list)
    {
        int num = int.Parse(go.name.Substring(5, go.name.Length - 5));
        uiCount = num;
        // On backspace, a box that still holds text keeps focus. An empty box passes focus to the
        // previous key, clamped at 0. An empty box 2 selects box 1, and an empty box 0 reselects
        // itself.
        if (text == "\b")
        {
            UIInput currInput = (UIInput)list[num];
            if (currInput.text.Length > 0)
            {
                return;
            }

            uiCount--;

            if (uiCount <= 0)
            {
                uiCount = 0;
            }
            UIInput upInput = (UIInput)list[uiCount];
            upInput.selected = true;
        }
        else
        {
            // For other input, focus moves to the next key only when the current box holds exactly
            // five characters. With four boxes, a fifth character in box 1 selects box 2. In the
            // last box, uiCount reaches Count and the method returns.
            uiCount++;
            if (uiCount >= list.Count)
            {
                return;
            }
            UIInput currInput = (UIInput)list[num];
            if (currInput.text.Length == 5)
            {
                UIInput downInput = (UIInput)list[uiCount];
                downInput.selected = true;
            }
        }
    }

    //输入激活码
    private void OnInputJiHuo(GameObject go, string text)
    {
        SetJiHuoInputState(go, text, jihuoList);
    }

    /// <summary>
    /// 设置菜单栏按钮的状态
    /// </summary>
    private void SetGameTitleState(bool flg)
    {
        for (int i = 0; i < imgBtnList.Count; i++)
        {
            UIImageButton mButton = (UIImageButton)imgBtnList[i];
            // Key 5 is this window's own title button.
            if (i == 5)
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

    #endregion

    /// <summary>
    /// Enters the game open.
    /// </summary>
    /// <param name="flg">If set to <c>true</c> flg.</param>
    public void EnterGameOpen(bool flg)
    {
        titleObj.SetActive(flg);
    }

    /// <summary>
    /// 打开窗口，
    /// 1、先设置按钮状态，
    /// 2、打开窗口
    /// </summary>
    public void Open()
    {
        SetGameTitleState(true);
        gameObject.SetActive(true);
        Display();

        // In the start and menu scenes the deactivation form shows and the title bar hides. In
        // every other scene it is the reverse.
        if (Application.loadedLevelName == "GameStart" || Application.loadedLevelName == "MainMenu")
        {
            fanjihuoObj.SetActive(true);
            EnterGameOpen(false);
        }
        else
        {
            fanjihuoObj.SetActive(false);
            EnterGameOpen(true);
        }
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void Close()
    {
        ClearData();
        gameObject.SetActive(false);
		SetGameTitleState(false);
        // Leaves the title bar hidden and the deactivation form visible, the same state Open sets
        // in the start and menu scenes.
        EnterGameOpen(false);
        fanjihuoObj.SetActive(true);
    }

    private void ClearData()
    {
        // Clears both grids with a shared index, so the redemption grid is cleared for keys 0 to
        // jihuoList.Count-1 only.
        for (int i = 0; i < jihuoList.Count; i++)
        {
            UIInput input = (UIInput)jihuoList[i];
            UIInput deInput = (UIInput)duiHuanJiHuoList[i];
            input.label.text = string.Empty;
            input.text = string.Empty;
            deInput.label.text = string.Empty;
            deInput.text = string.Empty;
        }
        passWordInput.label.text = string.Empty;
        userInput.text = string.Empty;
        passWordInput.text = string.Empty;
        userInput.label.text = string.Empty;
    }

    public void Display()
    {

    }

    #region 事件回调

    /// <summary>
    /// 反激活
    /// </summary>
    public void OnClickUnGame()
    {
        jiHuoStr = string.Empty;
        // Joins the box texts in key order with no separator, so "ABCDE" then "FGHIJ" gives
        // "ABCDEFGHIJ".
        for (int i = 0; i < jihuoList.Count; i++)
        {
            UIInput input = (UIInput)jihuoList[i];
            jiHuoStr += input.text;
        }

        // Sends the user name, password and joined code to the network manager.
        Main.netMgr.DeactiveGameByUsr(userInput.text, passWordInput.text, jiHuoStr);
    }

    /// <summary>
    /// 兑换激活码
    /// </summary>
    public void OnClickDuiHuanJiHuoMa()
    {
        duiHuanText = string.Empty;
        // Builds the redemption code in the same way, from its own grid in key order.
        for (int i = 0; i < duiHuanJiHuoList.Count; i++)
        {
            UIInput input = (UIInput)duiHuanJiHuoList[i];
            duiHuanText += input.text;
        }
        Main.netMgr.GameRecharge(duiHuanText);
    }
    #endregion
}
