/*
 * Manages one shared confirm-or-cancel popup that serves several prompts. popType records which
 * prompt is open, so the shared buttons act accordingly. Awake publishes the instance in popObj,
 * finds the parts by child name, sets the localized button captions and closes the window. Each
 * Open method shows the window, sets its text and type, and stretches the background BoxCollider
 * to the screen so it catches clicks behind the popup. Closing shrinks the collider to zero.
 */
using UnityEngine;

/*
 * 游戏中需要弹出窗口的管理
 */

public class PopUpWindowManage : MonoBehaviour
{

    private UILabel windowMsg; //窗口提示信息
    private GameObject popWndObj;
    /// <summary>
    /// Values set by the open methods: empty for the exit-game prompt, "wugong", "shop", "story"
    /// and "netShop".
    /// </summary>
    private string popType = string.Empty;//弹出窗口的类型
    public static PopUpWindowManage popObj;
    private BoxCollider boxBG;//窗口弹出后，背景变黑
    void Awake()
    {
        popObj = this;
        Transform[] allObj = transform.GetComponentsInChildren<Transform>();
        foreach (Transform item in allObj)
        {
            if (item.name == "WindowMsg")
            {
                windowMsg = item.GetComponent<UILabel>();
            }
            else if (item.name == "CancelLabel")
            {
                item.GetComponent<UILabel>().text = Localization.Localize("PopUpWindowManage-BackBtn");
            }
            else if (item.name == "SureLabel")
            {
                item.GetComponent<UILabel>().text = Localization.Localize("PopUpWindowManage-SureBtn");
            }
            else if (item.name == "PopupWindow")
            {
                popWndObj = item.gameObject;
            }
            else if (item.name == "BGSprite")
            {
                boxBG = item.GetComponent<BoxCollider>();
            }
        }

        // Runs with popType still empty. ClosePopWindow reads Main.actorMgr, so that must exist
        // when Awake runs.
        ClosePopWindow();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClosePopWindow()
    {
        if (popType == string.Empty || popType == "netShop")
        {
            if (Main.stateMgr != null)
            {
                if (Main.stateMgr.getCurrState() != GameStateManager.GameState.UI)
                {
                }
            }
        }

        boxBG.size = Vector3.zero;
        popWndObj.SetActive(false);
        // Closing a story prompt calls TiShi(false).
        if (popType == "story")
        {
            Main.uiMgr.TiShi(false);
        }

        Actor mActor = Main.actorMgr.GetCurControlActor();
        // OpenNetShop closes the hero-dead window. If the controlled actor is still dead when this
        // prompt closes, that window is reopened.
        if (popType == "netShop" && mActor != null)
        {
            if (mActor.stateCtrl.IsDead())
            {
                FightUIInterface.HeroDeadOpenWindow(true);
            }
        }
    }
    public void OpenPopWindow(GameObject go)
    {
        popWndObj.SetActive(true);
        // An empty type marks the exit-game prompt, which SureExitGame answers by quitting.
        popType = string.Empty;

        boxBG.size = new Vector3(Screen.width, Screen.height, boxBG.size.y);
        windowMsg.text = Localization.Localize("PopUpWindowManage-ExitGame");
    }
    public void SureExitGame(GameObject go)
    {
        // For the exit prompt, Quit is requested, and the final else branch then also closes the
        // window.
        if (popType == string.Empty)
        {
            Application.Quit();
        }

        // Unlike ClosePopWindow, confirming a story prompt calls TiShi(true).
        if (popType == "story")
        {
            boxBG.size = Vector3.zero;
            popWndObj.SetActive(false);
            Main.uiMgr.TiShi(true);
        }
        else if (popType == "netShop")
        {
            ClosePopWindow();
        }
        else{
            ClosePopWindow();
        }
    }
    /// <summary>
    /// 技能未解锁提示
    /// </summary>
    public void OpenSkillPrompt(string msg)
    {
        popWndObj.SetActive(true);
        windowMsg.text = msg;
        popType = "wugong";
        boxBG.size = new Vector3(Screen.width, Screen.height, boxBG.size.y);
    }
    /// <summary>
    /// 武器铺货提示
    /// </summary>
    public void OpenShopPrompt(string msg)
    {
        popWndObj.SetActive(true);
        windowMsg.text = msg;
        popType = "shop";
        boxBG.size = new Vector3(Screen.width, Screen.height, boxBG.size.y);
    }
    /// <summary>
    /// 开始新游戏
    /// </summary>
    /// <param name="msg"></param>
    public void OpenStoryPrompt(string msg)
    {
        popWndObj.SetActive(true);
        windowMsg.text = msg;
        popType = "story";
        boxBG.size = new Vector3(Screen.width, Screen.height, boxBG.size.y);
    }
    
    /// <summary>
    /// 死亡继承窗口
    /// </summary>
    public void OpenNetShop(string msg)
    {
        // The first assignment fixes the depth at 1, and the second keeps that value.
        boxBG.size = new Vector3(Screen.width, Screen.height, 1f);
        popWndObj.SetActive(true);
        windowMsg.text = msg;
        popType = "netShop";
        boxBG.size = new Vector3(Screen.width, Screen.height, boxBG.size.z);
        FightUIInterface.uiInterface.CloseRoleDeadWindow();//关闭玩家死亡提示
    }
}
