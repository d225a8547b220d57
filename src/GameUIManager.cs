using UnityEngine;

//UI管理: finds the UI hub (FightUIInterface) and the loading screen, and restores the UI after each scene change
public class GameUIManager
{
	public delegate void TiShiDelegate(bool result);

	public FightUIInterface uiInterface;
	//NPC头顶对话框的父物体
	public GameObject windowpanel;
	//二选一提示的结果 (诗词回答, 跳过剧情)
	public TiShiDelegate TiShi = delegate { };
	//切换场景的加载界面
	GameObject changeSceneObj;

	public void Init()
	{
		GameObject uiRoot = GameObject.Find("PlayerHead");
		uiInterface = uiRoot.GetComponent<FightUIInterface>();
		// the UI lives across level loads, as MainObject does
		Object.DontDestroyOnLoad(uiRoot.transform.root.gameObject);
		changeSceneObj = GameObject.Find("ChangeScene");
		Object.DontDestroyOnLoad(changeSceneObj.transform.root.gameObject);
		// found before InitAwake, which leaves the hub inactive
		windowpanel = GameObject.Find("3DWindowPanel");
		uiInterface.InitAwake();
		Main.assetMgr.AssetLoadFinish += OnAssetLoadFinish;
	}

	void OnAssetLoadFinish(string name, ABdataType type)
	{
		if (name == "JXStartMovie2" && type == ABdataType.CgMovie)
		{
			uiInterface.LoadCGOver();
		}
	}

	//鼠标是否在UI上
	public bool getUIHitted()
	{
		return UICamera.hoveredObject != null;
	}

	//显示加载界面, its background (child bgName) fitted to the screen
	public void SetChangeSceneBGSize(string bgName)
	{
		changeSceneObj.SetActive(true);
		Transform bg = changeSceneObj.transform.FindChild(bgName);
		if (bg != null)
		{
			bg.localScale = new Vector3(Screen.width, Screen.height, 1);
		}
	}

	//关闭加载界面
	public void CloseBGWindow()
	{
		changeSceneObj.SetActive(false);
	}

	public void EnterScene()
	{
		windowpanel.GetComponent<CloneAutoWindowManage>().ChangeSceneDeleteAutoWindow();
		string level = Application.loadedLevelName;
		if (level == "GameStart" || level == "MainMenu")
		{
			// the menu hides the loading screen when it opens
			FightUIInterface.isOneUI = true;
			FightUIInterface.BackGameMainUI();
			return;
		}
		FightUIInterface.isOneUI = false;
		CloseBGWindow();
		FightUIInterface.SetMainWindow(true);
		uiInterface.ShowMiniMap();
		FightUIInterface.PlaySceneNameTween(level);
	}
}
