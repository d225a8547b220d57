/*
 * Drives the game's settings window: it finds its controls by name, fills in localized labels, and
 * links the controls to the audio and settings managers. Each of the three volume sliders writes
 * its value to the audio manager as it moves. Quality changes are only kept in CurrentPosition
 * until SureSetHuaZhi or DefaultGameSet stores them. For resolution, SetFenBianLv rebuilds the
 * popup list, selects and applies the stored size, and then turns on OnChangeFenBianLv for later
 * user picks. When the applied size equals the desktop size read at InitAwake,
 * setGameWndObj.OpenStart is called with it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class SystemSetWindow : MonoBehaviour
{
    /// <summary>
    /// Quality position picked on the slider; it reaches the settings manager only through
    /// SureSetHuaZhi or DefaultGameSet.
    /// </summary>
    private int CurrentPosition;
    private SystemButtonStateSet titleBtns;
    private UISlider yinxiaoSlider;
    private UISlider yinyueSlider;
    private UISlider duihuaSlider;
    private UIPopupList fblList;
    private SliderReceiveEvent sliderEventObj;
    private GameObject titleObj;
    private InputSetGameWindow setGameWndObj;
    /// <summary>
    /// Set at the end of SetCurrentFenBianLv so that the first OnChangeFenBianLv call after it
    /// returns without applying anything.
    /// </summary>
    private bool ignoreNextChange;
    private Hashtable huazhiBtnList = new Hashtable();
    private Hashtable imgBtnList = new Hashtable();
    /// <summary>
    /// Desktop resolution, read in InitAwake before this window calls Screen.SetResolution; it is
    /// the fallback size and the target that triggers OpenStart.
    /// </summary>
    private Vector2 PCFenBianLv = Vector2.zero;
    /// <summary>
    /// Tells SetCurrentFenBianLv or OnChangeFenBianLv to call OpenStart; both clear it once that
    /// call is made.
    /// </summary>
    private bool isSetScreen;

    public void InitAwake()
    {
        PCFenBianLv = new Vector2(Screen.currentResolution.width, Screen.currentResolution.height);

        transform.localPosition = new Vector3(0, 0, 0);

        Transform titleGridObj = transform.Find("PublicBG/UITitleAnchor/UITitle").GetComponent<Transform>();
        for (int i = 0; i < titleGridObj.childCount; i++)
        {
            Transform trans = titleGridObj.GetChild(i);
            // The key is the child name with its first five characters dropped, so a child whose
            // name ends in "3" after that prefix gets key 3. The remainder must parse as an
            // integer and be unique, or Parse or Hashtable.Add throws.
            int key = int.Parse(trans.name.Substring(5, trans.name.Length - 5));
            imgBtnList.Add(key, trans.Find("Image Button").GetComponent<UIImageButton>());
        }
        titleObj = transform.Find("PublicBG/UITitleAnchor").gameObject;

        setGameWndObj = GameObject.Find("MiniMapObj").GetComponent<InputSetGameWindow>();

        // Searches the parent's whole hierarchy, not just this object's, so the named controls can
        // sit beside this window; for single-field cases a later object with the same name
        // overwrites an earlier match.
        Transform[] trList = transform.parent.GetComponentsInChildren<Transform>();
        foreach (Transform tran in trList)
        {
            switch (tran.name)
            {
                case "Slider":
                    sliderEventObj = tran.GetComponent<SliderReceiveEvent>();
                    break;
                case "BackgroundScroll":
                    break;

                case "FenBianLvList":
                    fblList = tran.GetComponent<UIPopupList>();
                    // Popup events go to this object; which method gets them depends on
                    // fblList.functionName, which the resolution methods switch on and off.
                    fblList.eventReceiver = gameObject;
                    break;
                case "ForegroundScroll":
                    break;
                case "LeftButtonGrid":
                    titleBtns = tran.GetComponent<SystemButtonStateSet>();
                    break;
                case "HuaZhiBtnGrid":
                    for (int i = 0; i < tran.childCount; i++)
                    {
                        Transform trans = tran.GetChild(i);
                        // Same key scheme as the title buttons but with a twelve-character prefix;
                        // the key also builds the localization key, e.g. key 2 reads
                        // "SystemSetWindow-HuaZi2".
                        int key = int.Parse(trans.name.Substring(12, trans.name.Length - 12));
                        huazhiBtnList.Add(key, trans.GetComponent<UIImageButton>());
                        trans.Find("Label").GetComponent<UILabel>().text = Localization.Localize("SystemSetWindow-HuaZi" + key);
                    }
                    break;
                case "TitleLabel":
                    tran.GetComponent<UILabel>().text = Localization.Localize("SystemSetWindow-TitleSet");
                    break;
                case "Close Button":
                    tran.Find("Label").GetComponent<UILabel>().text = Localization.Localize("SystemSetWindow-Btn1");
                    break;
                case "Default Button":
                    tran.Find("Label").GetComponent<UILabel>().text = Localization.Localize("SystemSetWindow-Btn0");
                    break;
                case "DongTaiAir":
                    tran.Find("Label").GetComponent<UILabel>().text = Localization.Localize("SystemSetWindow-Weather");
                    break;
                case "DuiBiDu":
                    tran.Find("Label").GetComponent<UILabel>().text = Localization.Localize("SystemSetWindow-DBDZQiang");
                    break;
                case "JingShen":
                    tran.Find("Label").GetComponent<UILabel>().text = Localization.Localize("SystemSetWindow-JinShen");
                    break;
                case "MusicSet0":
                    tran.Find("NameLabel").GetComponent<UILabel>().text = Localization.Localize("SystemSetWindow-Wave");
                    yinxiaoSlider = tran.Find("YinXiaoSlider").GetComponent<UISlider>();
                    yinxiaoSlider.eventReceiver = gameObject;
                    yinxiaoSlider.onValueChange = OnChangeYinXiaoSlider;
                    // Only the first volume slider gets a press listener on its thumb, so only
                    // that slider plays a sound when released.
                    UIEventListener el = UIEventListener.Get(yinxiaoSlider.transform.Find("Thumb").gameObject);
                    el.onPress += OnPressYinXiaoEvent;
                    break;
                case "MusicSet1":
                    tran.Find("NameLabel").GetComponent<UILabel>().text = Localization.Localize("SystemSetWindow-Music");
                    yinyueSlider = tran.Find("YinXiaoSlider").GetComponent<UISlider>();
                    yinyueSlider.eventReceiver = gameObject;
                    yinyueSlider.onValueChange = OnChangeYinYueSlider;
                    break;
                case "MusicSet2":
                    tran.Find("NameLabel").GetComponent<UILabel>().text = Localization.Localize("SystemSetWindow-Talk");
                    duihuaSlider = tran.Find("YinXiaoSlider").GetComponent<UISlider>();
                    duihuaSlider.eventReceiver = gameObject;
                    duihuaSlider.onValueChange = OnChangeDuiHuaSlider;
                    break;
                default: break;
            }
        }
    }

    private void OnPressYinXiaoEvent(GameObject go, bool state)
    {
        // Acts on release only (state false), playing the click sound at the effect volume just
        // chosen as an audible preview.
        if (!state)
        {
            UnityEngine.Object obj = Main.assetMgr.queryConstAsset("shubiaoxiangying_S", ABdataType.Sound);
            if (obj != null)
            {
                NGUITools.PlaySound((AudioClip)obj, Main.audioMgr.getEffectVolume());
            }
        }
    }

    private void OnChangeDuiHuaSlider(float val)
    {
        // Reads the slider's own sliderValue rather than the val argument; the same holds for the
        // other two slider handlers.
        Main.audioMgr.setTalkVolume(duihuaSlider.sliderValue);
    }

    private void OnChangeYinYueSlider(float val)
    {
        Main.audioMgr.setAmbienceVolume(yinyueSlider.sliderValue);
    }

    private void OnChangeYinXiaoSlider(float val)
    {
        Main.audioMgr.setEffectVolume(yinxiaoSlider.sliderValue);
        // After the effect volume changes, FightUIInterface.SetAllUISound is called with no
        // arguments to update UI sound.
        FightUIInterface.SetAllUISound();
    }

    #region 設置
    public void SetFenBianLv()
    {
        // The list has to be rebuilt first, because SetCurrentFenBianLv selects within it and adds
        // the stored size if it is missing.
        GetCurrFenBianLvList();
        SetCurrentFenBianLv();
    }

    private void SetCurrentFenBianLv()
    {
        ArrayList arr = Main.settingMgr.getResolution();
        int width = 0;
        int height = 0;

        // A stored width or height of zero means nothing is saved yet, so the desktop size is
        // used, clamped to at least 1024 by 768. A 1920x1080 desktop gives 1920*768... no, gives
        // 1920x1080; an 800x600 desktop gives 1024x768. Either way isSetScreen is set.
        if ((int)arr[0] == 0 || (int)arr[1] == 0)
        {
            width = (int)PCFenBianLv.x;
            height = (int)PCFenBianLv.y;

            if (width < 1024)
            {
                width = 1024;
            }

            if (height < 768)
            {
                height = 768;
            }

            isSetScreen = true;
        }
        else
        {
            width = (int)arr[0];
            height = (int)arr[1];
            // A saved size triggers OpenStart only when it matches the desktop exactly.
            if (width == (int)PCFenBianLv.x && height == (int)PCFenBianLv.y)
            {
                isSetScreen = true;
            }
        }

        string showMsg = width + "*" + height;
        // The size being applied may be missing from the filtered system list, for example a
        // desktop below 1024x768 that was clamped, so it is added to keep the selection valid.
        if (!fblList.items.Contains(showMsg))
        {
            fblList.items.Add(showMsg);
        }
        fblList.selection = showMsg;

        // The false argument applies the size windowed rather than fullscreen.
        Screen.SetResolution(width, height, false);
        if (isSetScreen)
        {
            setGameWndObj.OpenStart(width, height);
            isSetScreen = false;
        }

        // The popup handler is turned back on only after the selection above, so the selections
        // made during setup do not reach OnChangeFenBianLv.
        fblList.functionName = "OnChangeFenBianLv";
        // Writes the chosen size back even in the fallback case, so the next call takes the
        // saved-size branch.
        Main.settingMgr.setResolution(width, height);

        ignoreNextChange = true;
    }

    private void OnChangeFenBianLv()
    {
        if (ignoreNextChange)
        {
            ignoreNextChange = false;
            return;
        }

        string showMsg = fblList.selection;

        // Splits the "width*height" entry at the first "*", so "1280*720" gives 1280 and 720.
        string width = showMsg.Substring(0, showMsg.IndexOf("*"));
        string height = showMsg.Substring(showMsg.IndexOf("*") + 1, showMsg.Length - (showMsg.IndexOf("*") + 1));

        int screenWidth = int.Parse(width);
        int screenHeight = int.Parse(height);

        Main.settingMgr.setResolution(screenWidth, screenHeight);
        Screen.SetResolution(screenWidth, screenHeight, false);

        // Parsed as isSetScreen || (width match && height match): OpenStart runs when a pending
        // flag remains or the user picks the desktop size.
        if (isSetScreen || (int)PCFenBianLv.x == screenWidth && (int)PCFenBianLv.y == screenHeight)
        {
            setGameWndObj.OpenStart(screenWidth, screenHeight);
            isSetScreen = false;
        }
    }

    private void GetCurrFenBianLvList()
    {
        // Filled from Screen.GetResolution, skipping any entry under 1024 wide or 768 high.
        fblList.items.Clear();
        Resolution[] resolutions = Screen.GetResolution;
        foreach (Resolution reso in resolutions)
        {
            if (reso.width < 1024 || reso.height < 768)
            {
                continue;
            }
            fblList.items.Add(reso.width + "*" + reso.height);
        }
        // Turns off the popup handler while items are replaced and the first item is selected;
        // SetCurrentFenBianLv turns it back on.
        fblList.functionName = String.Empty;

        if (fblList.items.Count > 0)
        {
            fblList.selection = fblList.items[0];
        }
        else
        {
            // If every reported resolution is below the minimum, 1024*768 is the only entry, so
            // the list is never empty.
            fblList.items.Add("1024*768");
            fblList.selection = fblList.items[0];
        }
    }

    public void SetTitleVisible(bool state)
    {
        titleObj.SetActive(state);
    }

    #endregion

    public void Open()
    {
        // Marks the title button for this window as pressed before showing it, then loads the
        // stored quality and volumes into the controls.
        SetGameTitleState(true);
        gameObject.SetActive(true);
        Display();
    }

    public void Close()
    {
        SetGameTitleState(false);
        gameObject.SetActive(false);
        // Shows the title anchor again, since SetTitleVisible(false) may have hidden it while the
        // window was open.
        SetTitleVisible(true);
    }

    public void setBtnListVisible(bool flg)
    {
        // In the scene at build index 0 the button box is always disabled, whatever flg says.
        if (Application.loadedLevel == 0)
        {
            flg = false;
        }
        titleBtns.SetBoxEnabled(flg, titleBtns.transform.Find("LeftButton3").gameObject);
    }

    private void SetGameTitleState(bool flg)
    {
        // Walks keys 0 to Count-1 in the Hashtable, so the title keys parsed in InitAwake must run
        // from zero with no gaps.
        for (int j = 0; j < imgBtnList.Count; j++)
        {
            UIImageButton imgButton = (UIImageButton)imgBtnList[j];
            // Only the button whose key equals InputSetGameWindowType.Set changes state: it is
            // disabled and drawn pressed while this window is open, and enabled and drawn normal
            // after it closes.
            if (j == (int)InputSetGameWindowType.Set)
            {
                if (flg)
                {
                    imgButton.enabled = false;
                    imgButton.target.spriteName = imgButton.pressedSprite;
                }
                else
                {
                    imgButton.enabled = true;
                    imgButton.target.spriteName = imgButton.normalSprite;
                }
            }

            // Runs for every title button, because a changed sprite name needs its size reset.
            imgButton.target.MakePixelPerfect();
        }
    }

    private void Display()
    {
        // Loads the stored quality position into both CurrentPosition and the slider, so a confirm
        // with no slider move stores the same value again.
        CurrentPosition = Main.settingMgr.getCurrQuality();
        sliderEventObj.SetScrollValuePoint(CurrentPosition);
        GetWaveValue();
    }
    
    private void GetWaveValue()
    {
        yinxiaoSlider.sliderValue = Main.audioMgr.getEffectVolume();
        yinyueSlider.sliderValue = Main.audioMgr.getAmvienceVolume();
        duihuaSlider.sliderValue = Main.audioMgr.getTalkVolume();
    }

    public void DefaultGameSet()
    {
        // Resets quality to position 0 and saves it right away, unlike slider moves, which wait
        // for SureSetHuaZhi.
        CurrentPosition = 0;
        sliderEventObj.SetScrollValuePoint(CurrentPosition);
        Main.settingMgr.setCurrQuality(CurrentPosition);
    }

    public void SliderSetCurrHuaZhiPos()
    {
        // Only records the slider's position; nothing is saved until SureSetHuaZhi.
        CurrentPosition = sliderEventObj.currPosition;
    }

    public void SureSetHuaZhi()
    {
        Main.settingMgr.setCurrQuality(CurrentPosition);
        Main.uiMgr.CloseBGWindow();

        // OpenStart is called again only when the window currently matches the desktop size.
        if (Screen.width == (int)PCFenBianLv.x && Screen.height == (int)PCFenBianLv.y)
        {
            StartCoroutine(SetJiaQuanPing());
        }
    }

    IEnumerator SetJiaQuanPing()
    {
        // Waits until the end of the frame, after the background window has closed, before calling
        // OpenStart with the desktop size.
        yield return new WaitForEndOfFrame();
        setGameWndObj.OpenStart((int)PCFenBianLv.x, (int)PCFenBianLv.y);
    }
}
