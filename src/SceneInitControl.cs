using UnityEngine;

public class SceneInitControl : MonoBehaviour {
	public SceneInitState state;
	/// <summary>
	/// After a full UI refresh, UpdateXT waits until 0.3 s have passed since its last run.
	/// </summary>
	private static float s_fUpdateXTTime = 0.3f;
	private float fLastUpdateXTTime=0;
	private bool bUpdate =false;

	/// <summary>
	/// Both branches of the RunEnv check load the scene the same way.
	/// </summary>
	void Start () {
		// insert any pre-init code here
		state = SceneInitState.Init;
        // the first time load the meta config from the asset bundle manifest; 
        //              load the object in the scene as well; 
        //              load the depending objects in the scene;
        //take it easy
        if (PlayerPrefs.GetString("RunEnv") != "Asset")
        {
			Main.ObjGenerater.LoadSceneFromAsset();
        }
        else
        {
            //take it easy
            Main.ObjGenerater.LoadSceneFromAsset();
        }
		fLastUpdateXTTime = Time.time;
	}
    //延时更新UI数据

	
	// Update is called once per frame
	void Update () {
		// Per-frame managers only run after EnterScene sets Finish.
		if (state == SceneInitState.Finish)
		{
			//add all the runtime updating logic here
			Main.taskMgr.Update();
		    Main.chat.Update();
            Main.fishMgr.Update();
            Main.leveMgr.Update();
		}
	}
	
	/// <summary>
	/// Each flag is reset once handled, so one request causes one refresh.
	/// </summary>
	void LateUpdate()
	{
	    if (Main.bUpdateUI)
	    {
            FightUIInterface.UpdataPlayMsg(UIUpdateDataType.All,0);
            Main.bUpdateUI = false;
            bUpdate = true;
	    }
	    
	    if (Main.bUpdateMiniMap)
	    {
            FightUIInterface.FlushMiniMapPersonState();
            Main.bUpdateMiniMap = false;
	    }

	    if (bUpdate)
	    {
	        // E.g. last UpdateXT at 10.0 s and a refresh at 10.1 s: UpdateXT waits for the first
	        // frame after 10.3 s.
	        if (Time.time > (fLastUpdateXTTime + s_fUpdateXTTime))
	        {
                FightUIInterface.UpdateXT();
                fLastUpdateXTTime = Time.time;
                bUpdate = false;
	        }
	    }
	}
	
	// this should only be called when the scene is finally loaded
	public void EnterScene()
	{
	    Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
		state = SceneInitState.Finish;
		Main.actorMgr.EnterScene();
		Main.itemMgr.EnterScene();
		Main.cameraMgr.EnterScene();
		Main.treasureBoxManager.EnterScene();
		Main.sceneMgr.EnterScene();
		Main.uiMgr.EnterScene();
        // The shield table is rebuilt before taskMgr.EnterScene runs.
        FightAreaShield.GetInstance().EnterScene();
		Main.taskMgr.EnterScene();
        Main.MouseSet.ChangeMousesor(MouseType.Default);
        Main.dropItemMgr.EnterScene();
        Main.SceneOpenMgr.SetHaveIntoSceneState();
        Main.chat.EnterScene();
        Main.leveMgr.EnterScene();
        // Set before PlaySceneMusic reads it, but after sceneMgr.EnterScene has already run.
        Main.sceneMgr.currSceneName = Application.loadedLevelName;
        Main.audioMgr.StartAmbienceAudio();
        Main.audioMgr.PlaySceneMusic(Main.sceneMgr.currSceneName);
        Main.fishMgr.EnterScene();
        if (PlayerPrefs.GetString("RunEnv") == "Asset")
        {
            Main.assetMgr.EnterScene();
        }
        //usr check
        if (Application.loadedLevelName != "GameStart" && Application.loadedLevelName != "MainMenu")
        {
            // Not run on the GameStart and MainMenu levels.
            Main.netMgr.UsrCheck();
        }
	}
}
