/*
 * Shows a modal save-game prompt through the static popWnd set in Awake. Awake finds the
 * background collider and message label, then deactivates the window, so static calls work only
 * after it has run. Localized captions are filled on the first open only, tracked by isInit.
 * Opening stretches the collider to the screen and shows the shared UI background box; closing
 * hides it.
 */
using UnityEngine;

public class SaveGamePopWnd : MonoBehaviour 
{
    private BoxCollider bgBox;
    private UILabel tipMsgLa;
    /// <summary>
    /// 使用静态类实现这个管理类，唯一性
    /// </summary>
    public static SaveGamePopWnd popWnd;

    private bool isInit;
    void Awake() {

        isInit = true;
        this.transform.localPosition = Vector3.zero;
        bgBox = this.transform.Find("SaveGameModelWnd/BGSprite").GetComponent<BoxCollider>();
        tipMsgLa = this.transform.Find("SaveGameModelWnd/WindowMsg").GetComponent<UILabel>();
        popWnd = this;
        CloseSaveGamePopWnd();
    }

    public static bool IsOpenSaveGamePopWnd() {
        // activeSelf reads only this object's own flag, regardless of its parents.
        return popWnd.gameObject.activeSelf;
    }
    public static void OpenSaveGamePopWnd(string sceneName) {
        //初始化国际文本
        if (popWnd.isInit) {
            popWnd.transform.Find("SaveGameModelWnd/WindowTitle").GetComponent<UILabel>().text = Localization.Localize("SaveGamePopWnd-WndTitle");
            popWnd.transform.Find("SaveGameModelWnd/CancelBtn/CancelLabel").GetComponent<UILabel>().text = Localization.Localize("SaveGamePopWnd-BackBtn");
            popWnd.transform.Find("SaveGameModelWnd/SureBtn/SureLabel").GetComponent<UILabel>().text = Localization.Localize("SaveGamePopWnd-SureBtn");
            popWnd.isInit = false;
        }

        popWnd.bgBox.size = new Vector3(Screen.width, Screen.height, 1);
        // The message label shows the string passed in.
        popWnd.tipMsgLa.text = sceneName;
        popWnd.gameObject.SetActive(true);
        FightUIInterface.OpenUIBGBox(true);
    }

    public void CloseSaveGamePopWnd() {
        this.gameObject.SetActive(false);
        if (Main.stateMgr != null) {
            // The background box stays up while the game is in the UI state.
            if (Main.stateMgr.getCurrState() != GameStateManager.GameState.UI) {
                FightUIInterface.CloseUIBGBox();
            }
        }
    }

    public void OnClickCloseThis() {
        this.gameObject.SetActive(false);
        FightUIInterface.CloseUIBGBox();
    }
    /// <summary>
    /// Confirming only closes the window.
    /// </summary>
    public void ClickSureBtn() {
        OnClickCloseThis();
    }
}
