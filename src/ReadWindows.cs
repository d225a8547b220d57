/*
 * Runs a save-load window that lists archives in a paged grid of slots, where slot 0 on page 1 is
 * the autosave. InitAwake finds the title buttons and save slots by numbers parsed from their
 * object names, builds saveUIList, and attaches a ChangePageManage to the grid whose page events
 * all lead to ShowCurrPageSaveData. Display puts the autosave at key 0 (or null when there is
 * none) and the manual saves at keys 1 and up into tempSaveDatas, works out the page count, and
 * shows page 1. Clicking a slot highlights it and fills the detail panel and thumbnail.
 * Double-clicking, or calling PopClickSureReadGame, loads the archive at currSaveCount, which is
 * the tempSaveDatas key of the chosen entry.
 */
using UnityEngine;
using System.Collections;

public class ReadWindows : MonoBehaviour {

    private ScrollBarReceiveEvent mySCBar;

    private UILabel taskTitleLa;
    private UILabel sceneNameLa;
    private UILabel gameTimeLa;
    private UILabel gameSystemTimeLa;
    private UILabel taskMsgLa;
    private UITexture gamePhotoSp;

    /// <summary>
    /// Maps a number parsed from each title child's name to its button. SetGameTitleState looks up
    /// keys 0 to Count-1, so the names must give consecutive numbers starting at 0.
    /// </summary>
    private Hashtable imgBtnList = new Hashtable();

    /// <summary>
    /// Maps a slot number, parsed from the slot name after its first eight characters, to that
    /// slot's widgets and data. ShowCurrPageSaveData and ClearData index it from 0 to Count-1.
    /// </summary>
    private Hashtable saveUIList = new Hashtable();
    private ArchiveShowData saveChooseData;
    /// <summary>
    /// Key 0 holds the autosave or null, and keys 1 and up hold the manual saves in the order
    /// getArchiveShowDatas returns them.
    /// </summary>
    private Hashtable tempSaveDatas = new Hashtable();

    private int currChooseSave = 0;
    private ArchiveShowData autoSaveData;

    /// <summary>
    /// With lineCount 1, each page step moves the list by one save. pageTotal is used as the number
    /// of entries visible at once when the page count is worked out.
    /// </summary>
    private int lineCount = 1;
    private int pageTotal = 10;

    private GameObject titleObj;
    private GameObject mainOpenWnd;
    private GameObject gameingOpenWnd;
    private GameObject deadOpenWnd;
    private Transform moveUI;

    private string currSceneName;

    private ChangePageManage pageManage;

    /// <summary>
    /// A value of -1 means nothing is selected, and PopClickSureReadGame does nothing in that case.
    /// Otherwise it is the absolute tempSaveDatas key, not the slot number.
    /// </summary>
    private int currSaveCount = -1;

    public void InitAwake() {
        transform.localPosition = new Vector3(0f, 0f, 0f);
        mySCBar = transform.Find("CenterAnchor/MoveUI/DragBar/BagScrollBar").GetComponent<ScrollBarReceiveEvent>();

        Transform title = transform.Find("PublicBG/UITitleAnchor/UITitle").GetComponent<Transform>();
        for (int i = 0; i < title.childCount; i++) {
            Transform child = title.GetChild(i);
            // The number after a five-character name prefix becomes the key. For example, a prefix
            // followed by "3" gives key 3.
            int key = int.Parse(child.name.Substring(5, child.name.Length - 5));
            imgBtnList.Add(key, child.Find("Image Button").GetComponent<UIImageButton>());
        }

        mainOpenWnd = transform.Find("CenterAnchor/MainReadUI").gameObject;
        gameingOpenWnd = transform.Find("CenterAnchor/GameingUI").gameObject;
        deadOpenWnd = transform.Find("CenterAnchor/RoleDeadReadUI").gameObject;

        moveUI = transform.Find("CenterAnchor/MoveUI");

        Transform grid = transform.Find("CenterAnchor/MoveUI/SaveGridUI");

        // The collider lets the grid itself receive mouse events, so scrolling over empty space
        // still changes the page.
        BoxCollider gridBox = grid.gameObject.AddComponent<BoxCollider>();
        pageManage = grid.gameObject.AddComponent<ChangePageManage>();
        pageManage.lineCount = lineCount;
        pageManage.myCustomScrollbar = mySCBar.GetComponent<CustomScrollBar>();
        pageManage.pageTotal = pageTotal;
        pageManage.onMouseClickEvent += OnMouseClickGameUI;
        pageManage.onMouseScrollEvent += OnMouseScrollGameUI;
        pageManage.onMoveScrollEvent += OnMoveScrollGameUI;
        pageManage.onScrollCDTime = 0.0001f;

        UIEventListener gridListener = UIEventListener.Get(gridBox.gameObject);
        gridListener.onScroll += OnScrollGameUI;

        for (int i = 0; i < grid.childCount; i++) {
            Transform mySave = grid.GetChild(i);

            OneSaveDataAndUI oneSave = new OneSaveDataAndUI();

            // Slot numbers come from the text after the first eight characters of the name. The
            // click, double-click and hover handlers parse names the same way, so slot names must
            // keep that format.
            int flag = int.Parse(mySave.name.Substring(8, mySave.name.Length - 8));

            UIImageButton mySaveImgBtn = mySave.GetComponent<UIImageButton>();
            oneSave.saveBox = mySaveImgBtn.GetComponent<BoxCollider>();
            saveUIList.Add(flag, oneSave);
            oneSave.bgBtnImg = mySaveImgBtn;
            oneSave.mTransObj = mySave.gameObject;

            oneSave.screneNameLa = mySave.Find("Label").GetComponent<UILabel>();

            // This label is only a placeholder. ShowCurrPageSaveData rewrites slot labels whenever
            // a page is shown.
            if (flag == 0) {
                oneSave.screneNameLa.text = Localization.Localize("SaveWindow-AutoSave");
            }
            UIEventListener mySaveListener = UIEventListener.Get(mySave.gameObject);
            mySaveListener.onClick += OnClickSelectedSaveGame;
            mySaveListener.onDoubleClick += OnDoubleClickSaveGame;
            mySaveListener.onHover += OnHoverSaveGame;
            mySaveListener.onScroll += OnScrollGameUI;
        }

        this.titleObj = transform.Find("PublicBG/UITitleAnchor").gameObject;

        taskTitleLa = transform.Find("RightAnchor/TitleLabel").GetComponent<UILabel>();

        sceneNameLa = transform.Find("RightAnchor/AreaLabel").GetComponent<UILabel>();
        gameTimeLa = transform.Find("RightAnchor/GameTimeLabel").GetComponent<UILabel>();
        gameSystemTimeLa = transform.Find("RightAnchor/SaveGameTimeLabel").GetComponent<UILabel>();

        taskMsgLa = transform.Find("RightAnchor/GameMsgLabel").GetComponent<UILabel>();
        gamePhotoSp = transform.Find("RightAnchor/CurrSaveMap").GetComponent<UITexture>();

        // Leaves only slot 0 visible and resets the detail panel until Display fills the grid.
        ClearData(0);
    }

    private void OnMouseClickGameUI(GameObject go, int page) {
        ShowCurrPageSaveData(page);
    }

    private void OnMouseScrollGameUI(GameObject go, int page) {
        ShowCurrPageSaveData(page);
    }

    private void OnMoveScrollGameUI(GameObject go, int page) {
        ShowCurrPageSaveData(page);
    }

    private void OnScrollGameUI(GameObject go, float delta) {
        pageManage.MouseScrollSetPage(delta);
    }

    public void SetTitleVisible(bool state) {
        titleObj.SetActive(state);
    }

    private void OnClickSelectedSaveGame(GameObject go) {
        int clickIndex = int.Parse(go.name.Substring(8, go.name.Length - 8));//当前的存储操作存储点

        OneSaveDataAndUI tempOneSave = (OneSaveDataAndUI)saveUIList[clickIndex];

        // Clicking the entry that is already selected does nothing. Otherwise the previously
        // selected slot's highlight is released before the new one is marked.
        if (saveChooseData != null) {
            if (saveChooseData == tempOneSave.oneSaveData) {
                return;
            }
            SetClickTitelBG((saveUIList[currChooseSave] as OneSaveDataAndUI).bgBtnImg, true);
        }

        // Example: slot 2 on page 3 with lineCount 1 gives 2 + 2 × 1 = 4, the same key
        // ShowCurrPageSaveData used for that slot.
        currSaveCount = clickIndex + (pageManage.currentPage - 1) * lineCount;//当前的存储限定个数  当前的存储点+单页条数*当前所在页
        currChooseSave = clickIndex;//存储显示序号

        saveChooseData = tempOneSave.oneSaveData;//对应的存储显示数据
        currSceneName = tempOneSave.screneName;
        SetClickTitelBG(tempOneSave.bgBtnImg, false);
        ShowSaveMessage(tempOneSave.oneSaveData);
    }

    /// <summary>
    /// The highlight is left as it is, and only the data needed to load is recorded before loading.
    /// </summary>
    private void OnDoubleClickSaveGame(GameObject go) {

        int clickIndex = int.Parse(go.name.Substring(8, go.name.Length - 8));

        OneSaveDataAndUI tempOneSave = (OneSaveDataAndUI)saveUIList[clickIndex];

        currSaveCount = clickIndex + (pageManage.currentPage - 1) * lineCount;

        saveChooseData = tempOneSave.oneSaveData;
        currSceneName = tempOneSave.screneName;

        PopClickSureReadGame();

    }

    /// <summary>
    /// The scene comparison works because screneName already holds the name converted by
    /// GetChinaSceneName, so both sides use the same conversion.
    /// </summary>
    public void PopClickSureReadGame() {
        if (currSaveCount > -1) {
            Main.archiveMgr.Load(currSaveCount);

            if (currSceneName == MiniMapConfig.GetChinaSceneName("SanYuanLou")) {
                SceneNameWindow.isShowSYLFont = true;
            }
        }
    }

    /// <summary>
    /// Hover is ignored on the selected slot so its selected look is not overwritten.
    /// </summary>
    private void OnHoverSaveGame(GameObject go, bool state) {
        int clickIndex = int.Parse(go.name.Substring(8, go.name.Length - 8));

        OneSaveDataAndUI tempOneSave = (OneSaveDataAndUI)saveUIList[clickIndex];
        if (saveChooseData != null) {
            if (saveChooseData == tempOneSave.oneSaveData) {
                return;
            }
        }

        SetRollOverTitleBG(tempOneSave.bgBtnImg, state);
    }

    public void OnClickChangeLine(GameObject go) {
        // The bottom button moves forward one page, and any other sender moves back one.
        if (go.name == "BottomImageButton") {
            pageManage.MouseClickSetPage(1);
        } else {
            pageManage.MouseClickSetPage(-1);
        }
    }

    public void SetCurrentPage() {

    }

    private void ShowSaveMessage(ArchiveShowData oneSave) {
        taskTitleLa.text = string.Empty;
        taskMsgLa.text = string.Empty;
        // The values are wrapped in NGUI color markup, red from [ff0000] until [-].
        sceneNameLa.text = Localization.Localize("SaveWindow-Area") + "[ff0000]" + MiniMapConfig.GetChinaSceneName(oneSave.sceneName) + "[-]";
        gameTimeLa.text = Localization.Localize("SaveWindow-GameTime") + "[ff0000]" + getGameTime(oneSave.gameTime) + "[-]";
        gameSystemTimeLa.text = Localization.Localize("SaveWindow-SystemTime") + "[ff0000]" + oneSave.localTime.ToString() + "[-]";

        // Each pass overwrites the label, so it ends with the last task description, or stays
        // empty when there is none.
        foreach (string str in oneSave.taskDes) {
            taskMsgLa.text = str;
        }

        // The thumbnail loads in a coroutine, so it appears after the labels.
        StartCoroutine(LoaderTexture(oneSave));
    }

    /// <summary>
    /// Hours and minutes appear only when they are non-zero, and seconds always appear. For
    /// example, 3725 seconds gives h = 1, m = 2, s = 5, so the text is 1, the hour word, 2, the
    /// minute word, 5, the second word.
    /// </summary>
    private string getGameTime(float time) {
        int h = Mathf.FloorToInt(time / 3600f);
        int m = Mathf.FloorToInt(time / 60f % 60);
        int s = Mathf.FloorToInt(time % 60);
        string date = string.Empty;
        if (h > 0)
            date += h + Localization.Localize("SaveWindow-Shi");
        if (m > 0)
            date += m + Localization.Localize("SaveWindow-Fen");
        date += s + Localization.Localize("SaveWindow-Miao");
        return date;
    }

    private IEnumerator LoaderTexture(ArchiveShowData oneRead) {
        // The thumbnail file is found by the archive's index under the UserData/Snapshot folder in
        // the data path.
        string url = "file:///" + Application.dataPath + "/UserData/Snapshot/thumb_" + oneRead.index + ".jpg";

        WWW www = new WWW(url);

        yield return www;
        if (www.error == null) {
            gamePhotoSp.mainTexture = www.texture;
            // A loaded image is shown at a fixed 324 × 193 size.
            gamePhotoSp.transform.localScale = new Vector3(324f, 193, 1);

            www.Dispose();
            www = null;

            // Unused assets are unloaded after the request is disposed, so textures from earlier
            // selections can be released.
            Resources.UnloadUnusedAssets();
        } else {
            // On a load error the texture is shrunk to near zero, which hides it instead of
            // showing a stale image.
            gamePhotoSp.transform.localScale = new Vector3(0.001f, 0.001f, 1);
            gamePhotoSp.mainTexture = null;
            www.Dispose();
        }
    }

    /// <summary>
    /// Passing false marks a slot as selected: its hover sprite is shown and the button script is
    /// disabled so hovering cannot change it. Passing true turns the button script back on and
    /// hides the target sprite.
    /// </summary>
    private void SetClickTitelBG(UIImageButton imgBtn, bool isShow) {
        if (isShow == true) {
            imgBtn.target.spriteName = "kkkkkkkk";
        } else {
            imgBtn.target.spriteName = imgBtn.hoverSprite;
        }
        imgBtn.enabled = isShow;
        imgBtn.target.enabled = !isShow;
    }

    /// <summary>
    /// The hover look is shown only while the pointer is over the slot, and the button script is
    /// not touched.
    /// </summary>
    private void SetRollOverTitleBG(UIImageButton imgBtn, bool isShow) {
        if (isShow == true) {
            imgBtn.target.spriteName = "kkkkkkkk";
        } else {
            imgBtn.target.spriteName = imgBtn.hoverSprite;
        }
        imgBtn.target.enabled = isShow;
    }

    private void ClearData(int index) {
        gamePhotoSp.transform.localScale = new Vector3(0.001f, 0.001f, 1);
        gamePhotoSp.mainTexture = null;
        taskTitleLa.text = string.Empty;
        sceneNameLa.text = Localization.Localize("SaveWindow-Area");
        gameTimeLa.text = Localization.Localize("SaveWindow-GameTime");
        gameSystemTimeLa.text = Localization.Localize("SaveWindow-SystemTime");
        taskMsgLa.text = string.Empty;
        for (int i = 0; i < saveUIList.Count; i++) {
            OneSaveDataAndUI tempOne = (OneSaveDataAndUI)saveUIList[i];
            // Slot 0 is always kept visible, along with every slot below index. With index 0, only
            // slot 0 shows.
            if (i < index || i == 0) {
                tempOne.mTransObj.SetActive(true);
            } else {
                tempOne.mTransObj.SetActive(false);
            }
        }
    }

    #region 打开关闭
    public void Open() {
        // In the menu scenes the main-menu panel is used, and SetCurrOpening(false) moves the list
        // 30 units down. Elsewhere the in-game panel state from the last Close stays in place.
        if (Application.loadedLevelName == "MainMenu" || Application.loadedLevelName == "GameStart") {
            SetCurrOpening(false);
        }

        SetGameTitleState(true);
        this.gameObject.SetActive(true);

        Display();
    }

    public void Close() {
        gameObject.SetActive(false);
        SetGameTitleState(false);
        deadOpenWnd.SetActive(false);
        SetTitleVisible(true);
        // Resetting to the in-game state puts moveUI back at zero, which undoes any downward
        // shifts made on opening.
        SetCurrOpening(true);
    }

    public void OpenDeadWnd(bool state) {
        Open();

        // The dead-state panel replaces the other panels and the title. The list is moved a
        // further 30 units down from wherever Open left it.
        SetTitleVisible(!state);
        mainOpenWnd.SetActive(!state);
        gameingOpenWnd.SetActive(!state);
        deadOpenWnd.SetActive(state);

        moveUI.localPosition = new Vector3() { x = moveUI.localPosition.x, y = moveUI.localPosition.y - 30, z = moveUI.localPosition.z };

    }

    private void SetCurrOpening(bool state) {
        mainOpenWnd.SetActive(!state);
        gameingOpenWnd.SetActive(state);
        if (state == true) {
            moveUI.localPosition = Vector3.zero;
        } else {
            // The shift is relative to the current position, so each call moves the list another
            // 30 units down until something resets it to zero.
            moveUI.localPosition = new Vector3() { x = moveUI.localPosition.x, y = moveUI.localPosition.y - 30, z = moveUI.localPosition.z };
        }
    }

    private void SetGameTitleState(bool flg) {
        for (int i = 0; i < imgBtnList.Count; i++) {
            UIImageButton imgBtn = (UIImageButton)imgBtnList[i];
            // Only the button with key 5 changes. It shows its pressed sprite and ignores input
            // while this window is open, and returns to its normal state on close.
            if (i == 5) {
                if (flg == true) {
                    imgBtn.enabled = false;
                    imgBtn.target.spriteName = imgBtn.pressedSprite;
                } else {
                    imgBtn.enabled = true;
                    imgBtn.target.spriteName = imgBtn.normalSprite;
                }
            }
            imgBtn.target.MakePixelPerfect();
        }
    }
    #endregion

    private void Display() {

        // Any earlier selection is released, so every Display starts with nothing selected.
        if (saveChooseData != null) {
            SetClickTitelBG((saveUIList[currChooseSave] as OneSaveDataAndUI).bgBtnImg, true);
            saveChooseData = null;
        }

        tempSaveDatas.Clear();

        autoSaveData = Main.archiveMgr.getAutoShowData();
        if (autoSaveData != null) {
            tempSaveDatas.Add(0, autoSaveData);
        } else {
            // When there is no autosave, slot 0's highlight is released. A null is still stored at
            // key 0 so the manual saves keep their keys from 1.
            SetClickTitelBG((saveUIList[0] as OneSaveDataAndUI).bgBtnImg, true);
            tempSaveDatas.Add(0, null);
        }

        ArrayList saveData = Main.archiveMgr.getArchiveShowDatas();

        int index = 1;

        for (int i = 0; i < saveData.Count; i++) {
            ArchiveShowData tempOneSave = (ArchiveShowData)saveData[i];
            tempSaveDatas.Add(index, tempOneSave);
            index++;
        }

        if (tempSaveDatas.Count <= 0) {
            pageManage.totalPage = 0;
            pageManage.currentPage = 1;
            ClearData(0);
            return;
        } else {
            // Example: with 15 entries, pageTotal 10 and lineCount 1, ceil(5 / 1) = 5 gives 6
            // pages, and the last page starts at key 5, showing keys 5 to 14. With 8 entries the
            // result is at most 0, so there is 1 page.
            pageManage.totalPage = Mathf.CeilToInt((tempSaveDatas.Count - pageManage.pageTotal) / (float)pageManage.lineCount) <= 0 ? 1 : Mathf.CeilToInt((tempSaveDatas.Count - pageManage.pageTotal) / (float)pageManage.lineCount) + 1;
        }
        pageManage.currentPage = 1;
        ShowCurrPageSaveData(pageManage.currentPage);
    }

    private void ShowCurrPageSaveData(int pageIndex) {
        // begin is the tempSaveDatas key shown in slot 0 on this page.
        int begin = (pageIndex - 1) * lineCount;
        for (int i = 0; i < saveUIList.Count; i++) {
            int saveIndex = i + begin;
            bool isCunHai = false;
            OneSaveDataAndUI tempOneSave = (OneSaveDataAndUI)saveUIList[i];
            ArchiveShowData tempData = null;
            // Only slot 0 on page 1 is the autosave. Without an autosave its collider is turned
            // off, so the slot stays visible with its label but cannot be clicked and gets no data
            // below.
            if (pageIndex == 1 && i == 0) {
                if (autoSaveData != null) {
                    tempOneSave.saveBox.enabled = true;
                    isCunHai = true;
                }
                else {
                    tempOneSave.saveBox.enabled = false;
					tempOneSave.screneNameLa.text = Localization.Localize("SaveWindow-AutoSave");				
                }
            }
            else {
                // Off page 1 the top slot holds a manual save, so it must be clickable again.
                tempOneSave.saveBox.enabled = true;
            }

            // Slots past the last entry are hidden, so a short list leaves the lower slots empty.
            if (saveIndex >= tempSaveDatas.Count) {
                tempOneSave.mTransObj.SetActive(false);
                continue;
            } else {
                // An enabled collider is the test for whether a slot should be filled, which skips
                // the empty autosave slot.
                if (tempOneSave.saveBox.enabled) {
                    tempData = (ArchiveShowData)tempSaveDatas[saveIndex];

                    tempOneSave.saveBox.enabled = true;
                    tempOneSave.oneSaveData = tempData;
                    tempOneSave.saveIndex = tempData.index;
                    tempOneSave.screneName = MiniMapConfig.GetChinaSceneName(tempData.sceneName);
                    tempOneSave.screneNameLa.text = tempOneSave.screneName;
                    tempOneSave.taskDatas = tempData.taskDes;
                    tempOneSave.mTransObj.SetActive(true);


                    // When the remembered selection is on this page, it is cleared first so
                    // OnClickSelectedSaveGame does not return early and can re-highlight it. Every
                    // other filled slot has its highlight released.
                    if (saveChooseData != null) {
                        if (saveChooseData == tempData) {
                            saveChooseData = null;
                            OnClickSelectedSaveGame(tempOneSave.mTransObj);
                        } else {
                            SetClickTitelBG(tempOneSave.bgBtnImg, true);
                        }
                    }

                    // If nothing is selected yet, the autosave becomes the default selection.
                    if (isCunHai) {
                        tempOneSave.screneNameLa.text = Localization.Localize("SaveWindow-AutoSave");
                        //保持选择状态
                        if (saveChooseData == null) {
                            OnClickSelectedSaveGame(tempOneSave.mTransObj);
                        }
                    }

                    //默认显示第一个数据
                    if (autoSaveData == null && pageIndex == 1 && i == 1) {
                        OnClickSelectedSaveGame(tempOneSave.mTransObj);
                    }
                }
            }
        }
    }
}
