/*
 * Runs the start menu, whose continue, new game, load and settings buttons sit under one grid.
 * InitAwake finds the buttons and hides continue. Open shows continue only when the archive
 * manager reports a save, makes the button sprites pixel-perfect and closes the background window.
 * Continue and new game both require the network login flag and fetch bonus items, then either
 * resume the saved game or reset the managers and load the first scene; without login they open
 * the login window.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

    private GameObject goOnBtnObj;//继续游戏

    Transform readGame;
    Transform setGame;
    Transform newGame;
    UIGrid gridObj;
    public void InitAwake()
    {
        goOnBtnObj = transform.FindChild("StartGameButton/0GoOnGame").gameObject;
        readGame = transform.FindChild("StartGameButton/2ReadGame");
        setGame = transform.FindChild("StartGameButton/3SetGame");
        gridObj = transform.FindChild("StartGameButton").GetComponent<UIGrid>();
        newGame = transform.FindChild("StartGameButton/1StartGame");
        // Stays hidden until Open finds a save, and Open only ever shows it.
        goOnBtnObj.SetActive(false);
    }



    private void Start()
    {
    }

    private void FlushGameSp(Transform mTrans)
    {
        // Each child of a button must carry a UISprite, or the call below dereferences null.
        for (int i = 0; i < mTrans.childCount; ++i)
        {
            UISprite panel = mTrans.GetChild(i).GetComponent<UISprite>();
            panel.MakePixelPerfect();
            
            UISprite uisp = mTrans.GetChild(i).GetComponent<UISprite>();
            uisp.MakePixelPerfect();
        }
    }

    public void Open()
    {
        ChickSavaGameData();
        gameObject.SetActive(true);

        FlushGameSp(goOnBtnObj.transform);
        FlushGameSp(readGame);
        FlushGameSp(setGame);
        FlushGameSp(newGame);

        Main.uiMgr.CloseBGWindow();
    }

    private void ChickSavaGameData()
    {
        if (Main.archiveMgr.AlreadyHaveSave())
        {
            goOnBtnObj.SetActive(true);
            // Repositions the grid so the newly shown button takes its place in the layout.
            gridObj.repositionNow = true;
        }
    }

    public void ClickGoOnGame()
    {
        if (Main.netMgr.loginFlag)
        {
            Main.netMgr.GetUserBonusItems();

            SceneNameWindow.isShowSYLFont = true;
            Main.archiveMgr.AutoContinueGame();
        }
        else
        {
            FightUIInterface.OpenDengLuNetWindow();
        }

    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void StartGame()
    {
        if (Main.netMgr.loginFlag)
        {
            Main.netMgr.GetUserBonusItems();
            EnterStartGame();
        }
        else
        {
            FightUIInterface.OpenDengLuNetWindow();
        }
    }

    /// <summary>
    /// Public, and it runs without the login check that StartGame performs.
    /// </summary>
    public void EnterStartGame()
    {
        Main.xinshouMgr.InitXinShouData();
        IntoProgressScene();
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// 进入第一个场景（天人教宗坛场景）
    /// </summary>
    private void IntoProgressScene()
    {
        Close();
        // Task data, bag, silver and play time are cleared and actors reset before the first scene loads.
        Main.taskMgr.setTaskData(null);

        Main.sceneMgr.Clear();
        Main.actorMgr.Init();
        Main.itemMgr.Init();
        Main.archiveMgr.Init();

        Main.sceneMgr.LoadScene("TianRenJiaoZongTan", "1",true);
    }
}
