/*
 * Acts as the hub for the game's NGUI screens, reached mostly through static methods that work on
 * the `uiInterface` singleton. `InitAwake` finds each panel by scene object name, keeps a
 * reference, runs the panel's own `InitAwake` and then deactivates this object. Because of this,
 * `InitAwake` must run before `Start`, before `Update` and before any static member that reads
 * `uiInterface`. Opening a full-screen panel usually follows one pattern: check `GetGameState(0)`,
 * call `CloseWindows` so only one panel is open, switch to the UI state with `SetGameState(0)`,
 * then hide or shrink `mainWindow`; closing reverses it with `SetGameState(GameState.RUNNING)` or
 * 3. `Update` polls the M, Space, F1–F6 and Q keys, and `KeyDownOpenWindow` turns them into
 * open/close toggles. Several steps wait for `WaitForEndOfFrame` in coroutines, so they re-check
 * the game state after the rest of the frame has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class FightUIInterface : MonoBehaviour {
	//npc id 变量。为 商店系统对象用
	public const int netShopNpcID = 1;
	/// <summary>
	/// Assigned in `InitAwake`. Every static method that dereferences it throws
	/// `NullReferenceException` if called earlier.
	/// </summary>
	public static FightUIInterface uiInterface;
	/// <summary>
	/// Static so that static members can use it without going through `uiInterface`. It is set in
	/// `InitAwake`.
	/// </summary>
	static MainWindow mainWindow;	//主界面上皮
	public static TalkWindow talkWindow;//对话界面
	static SceneFightNumManage MakeNumEffect;
	
	AttributeWindow attrWindow;	//属性面板
	/// <summary>
	/// Read only by `CloseReadWindow`. When true, closing the read window returns to the enter-game
	/// panel instead of the in-game main window. Nothing in this class assigns it.
	/// </summary>
	public static bool isOneUI = true;	//是否单个ui操控
    BagWindow bagWindow;			//背包面板
    TaskWindow taskWindow;		//任务面板
    SystemSetWindow systemSetWindow;	//系统设置界面
    static SaveWindows saveWindow;		//存盘窗口
    ReadWindows readWindow;			//读盘窗口
    MapManage worldMap;				//世界地图
    [HideInInspector]
    public WuGongWindows wuGongWindow;	//武功界面
    ShopWindow shopUI;				//商店面板
	MainMenu enterGameUI;			//进入游戏面板
	public static UIBGWindow bgWindow;	//全屏ui背景	
	MiniMapManage mimiMap;		
	SceneXueTiaoManage xuetiaoManage;	//场景血条
	PickUpItemWindow pickupItemWnd;		//捡装备窗口
	public static Camera getNGUICamera; //ui相机
	public static Camera getTipCamera;	//提示相机
    public static Camera modelCamera;	//模型相机
    ShowTimeLabelPrompt timeText;	//时间提示文字
    ShowTimeLabelPrompt topTimeText;//顶部发送文字提示
    NPCTalkShopWnd talkShopWnd;	 //商人说话窗口
    GameObject diaoyuObj;	//钓鱼根对象
    LabelTweenManage labelTweenObj;//提示 ui
    CloneAutoWindowManage npcHeadWnd;//NPC点击提示ui title名称
    HeroDeadWindow deadWnd;	//玩家死亡UI
	/// <summary>
	/// Set by `StartShipTask` and consumed by `ClearShipTask`, which advances the task and resets
	/// it. An empty string means no ship task is waiting.
	/// </summary>
	static string curTaskId = string.Empty;
    GameCheatWindow cheatWindow;	//游戏作弊面板
	DengLuZhuCeWindow dengluWindow;	//网络 登陆注册面板
    ChatManage chatUI;	//网络聊天面板
	NetShopWindows netShop;	//网络商业面板
    NGUIMovieControlWindow nguiPlayMovie;	//行走控制面板
    
    static GameObject shipObj;		//船动画对象
    static CameraFadeInOrOut cameraFadeInOutObj;	//相机淡入淡出脚本
    TaskShiCiSelected taskShiCi;//任务诗词选择对象
    
	SystemTitleWindow systemTitleWnd;	//系统菜单面板
    UnJiHuoWindow jihuoWnd;	//未激活游戏面板
    ZhiZuoQunWindow zhizuoWnd;//制作 面板
    GameLogWindow gameLogWnd;//游戏 logo 图片面板
    SceneNameWindow sceneNameTweenWnd;
    /// <summary>
    /// Filled by `Resources.LoadAll` in `InitAwake` and searched by object name in
    /// `GetCheckNeiGongPrefab`.
    /// </summary>
    Object[] ngEffects;	//内功特效集合
    public static OneItemDragEvent nullItem;	//空用的combine脚本。用户技能存储
    Localization uiLanguage;	//语言脚本
    BoxCollider itemLayerBoxObj; //装备合成层
    /// <summary>
    /// Whitelist for both `ShowNeiGongEffect` overloads: an effect is instantiated only for an ID
    /// in this array. All entries are distinct, so each call creates at most one effect.
    /// </summary>
    int[] neigongIDs = new int[] { 5500, 5501, 5502, 5503, 5504, 5505, 
        5506, 5507, 5508, 5509, 5600, 5601, 5610, 
        5611, 5620, 5621, 5630, 5631, 5632, 5612 };
    /// <summary>
    /// The last volume factor applied by `SetAllUISound`. `Update` compares it with
    /// `allUISoundSize` to notice changes made to the public field.
    /// </summary>
    float saveUISound;	//保存的ui声音大小
    /// <summary>
    /// This flag and the two below decide when the enter-game panel appears.
    /// `PlayLogEndShowEnterGame` only goes ahead once the logo has finished and, if the start movie
    /// asset exists, the CG has loaded.
    /// </summary>
    static bool isLoadCGOver = false;	//是否加载 cg动画完毕了
    static bool isShowEnterGameWindow = false;	//是否显示了 进入游戏面板
    static bool isPlayLoging = false;	//是否正在播放游戏log
	static bool isDengLuOpen = false;	//是否打开了 登陆窗口
	/// <summary>
	/// True when `OpenGameZhiZuoQun` was invoked with a sender whose name equals this object's
	/// name. While it is true, `CurrentTaskStates`, `SetMainWindow`, `ShowMiniMap` and
	/// `UpdataPlayMsg` return without doing anything.
	/// </summary>
	bool isGameOver = false;
    static GameObject screenTweenObj;	//屏幕设置为黑场CG obj
    static SetBGBlock bgBlack;		//控制黑场cs脚本	
    /// <summary>
    /// Captured on the first `CreateScreenBlackTween`, so that `ClearScreenBlack` fades back with
    /// the same duration.
    /// </summary>
    static float tweenTime = 0f;	//切换黑场时间
    static GameObject shipObj2;	//船动画 2号
    /// <summary>
    /// Written by `OpenShopWindow` and read later by `DelayOpenNpcTlakWnd` and `OpenShopWnd`, which
    /// therefore act on the most recent NPC ID.
    /// </summary>
    static int saveNPCID = 0;	//保存打开的 商店npcid
    SystemButtonStateSet systemObj;	//系统按钮脚本
	/// <summary>
	/// `SetAllUISound` clamps it to 0..1 and uses it as a multiplier on the effect volume.
	/// </summary>
	public  float allUISoundSize = 0.3f;	//ui声音
	
	#region 一些静态方法
    //结束使用回血物品
    public static void UseItemEnd() {
        // Hides every tip panel and forces the drag state back to roll-out, so no item stays
        // attached to the cursor.
        CloseAllTipsUI();
        OneItemDragEvent.mouseState = UIDragMouseState.MouseRollOut;
    }
	//显示屏幕顶部文字提示
    public static void ShowTopTextPrompt(string userName, string item, string bounsString1, 
        string bounsString2, float time = 3f) 
    {
        // Builds an NGUI colour-tagged string: `[rrggbb]` starts a colour and `[-]` ends it. Name
        // and item are yellow and the bonus strings light grey, in the order userName, bonus1,
        // item, bonus2. For example ("A", "Sword", " got ", "!") gives `[ffff00]A[-][dddddd] got
        // [-][ffff00]Sword[-][dddddd]![-]`.
        string txtstr = string.Empty;
        txtstr += "[ffff00]" + userName + "[-]";
        txtstr += "[dddddd]" + bounsString1 + "[-]";
        txtstr += "[ffff00]" + item + "[-]";
        txtstr += "[dddddd]" + bounsString2 + "[-]";
        // Goes through `topTimeText`, the cloned prompt made in `InitAwake`, so it does not
        // replace a message currently shown by `timeText`.
        uiInterface.topTimeText.ShowTopNGUIText(txtstr, time);
    }
	//刷新背包数据
	public static void FlushBagItemData()
	{
		// Only a visible bag is refreshed here; a hidden bag is left as it is.
		if (uiInterface.bagWindow.gameObject.activeSelf)
		{			
			uiInterface.bagWindow.FlushBagDate();
		}
	}
	//设置装备层碰撞器是否开启
	public static void SetItemLayerBoxActive(bool state)
	{
		// Guards calls made before `InitAwake` has found the collider.
		if (uiInterface.itemLayerBoxObj == null)
		{
			return;
		}
		uiInterface.itemLayerBoxObj.gameObject.SetActive(state);
	}
	#endregion
	#region 游戏模块
	//----------游戏开始-----------
	void Start () {    
		// Every panel is closed first. `dengluWindow`'s active flag as placed in the scene is
		// recorded before it is hidden, and `PlayLogEndShowEnterGame` later uses that flag to
		// reopen it.
		CloseWindows();		
		isDengLuOpen = dengluWindow.gameObject.activeSelf;
		dengluWindow.gameObject.SetActive(false);
        mainWindow.gameObject.SetActive(false);  
		gameLogWnd.StartPlay();
		// Stays true until `PlayLogEndShowEnterGame` runs. While it is true, `LoadCGOver` only
		// records that the CG is ready.
		isPlayLoging = true;
        SetAllUISound();
	}
    //cg动画加载完毕
    public void LoadCGOver()
    {
        isLoadCGOver = true;
        // If the logo is still playing, nothing else happens here. The later
        // `PlayLogEndShowEnterGame` call sees `isLoadCGOver` set and continues. The
        // `isShowEnterGameWindow` check keeps the panel from being shown a second time.
        if (!isShowEnterGameWindow && !isPlayLoging)
        {
            PlayLogEndShowEnterGame();
        }
    }
    //游戏log播放完毕 显示进入游戏面板
    public static void PlayLogEndShowEnterGame()
    {
        isPlayLoging = false;
        // When the start movie asset exists but the CG has not finished loading, this returns
        // early and waits for `LoadCGOver` to call again. When the asset query returns null, it
        // continues without waiting.
        Object movie = Main.assetMgr.queryNormalAsset("JXStartMovie2", ABdataType.CgMovie);
        if (!isLoadCGOver && movie != null)
        {
            return;
        }
        uiInterface.CloseWindows();
        // If the login window was active in the scene at start, it is reopened. The enter-game
        // panel below is then skipped, because it opens only while `dengluWindow` is inactive.
        if (isDengLuOpen)
        {
            uiInterface.OpenJiHuoGameWindow();
        }
        if (!uiInterface.dengluWindow.gameObject.activeSelf)
        {
            CloseUIBGBox();
            uiInterface.enterGameUI.Open();
        }
        mainWindow.Close();
        // Marks the sequence done, so a later `LoadCGOver` does not run it again.
        isShowEnterGameWindow = true;
    }
    //设置所有ui声音大小
    public static void SetAllUISound()
    {
        // Clamps the factor, for example 1.5 becomes 1 and -0.2 becomes 0. The final NGUI volume
        // is effect volume times factor: 0.8 × 0.3 = 0.24.
        if (uiInterface.allUISoundSize > 1f)
        {
            uiInterface.allUISoundSize = 1f;
        }
        else if (uiInterface.allUISoundSize < 0f)
        {
            uiInterface.allUISoundSize = 0f;
        }
        NGUITools.soundVolume = Main.audioMgr.getEffectVolume() * uiInterface.allUISoundSize;
        // Records the applied value, so `Update` stops calling this until the field changes again.
        uiInterface.saveUISound = uiInterface.allUISoundSize;
    }
    public void InitAwake()
    {
        // Must run before any static member is used and before `Start`. It ends by deactivating
        // this object, so `Start` and `Update` only run once something activates it again.
        uiInterface = this;
        // Localization is initialised first; the panels initialised after it may call
        // `Localization.Localize`.
        uiLanguage = GameObject.Find("UIChineseObj").GetComponent<Localization>();
        uiLanguage.InitAwake();

        // Loads every prefab in the folder. `GetCheckNeiGongPrefab` later matches them by name.
        ngEffects = Resources.LoadAll("UIResource/Prefabs/NeiGongPrefabs", typeof(GameObject));
        gameLogWnd = GameObject.Find("GameLogWindow").GetComponent<GameLogWindow>();
        gameLogWnd.InitAwake();

        nullItem = GameObject.Find("GameNull").GetComponent<OneItemDragEvent>();
        // Initialised with a null argument and then deactivated. The object is kept only as a
        // shared script reference in `nullItem`.
        nullItem.InitAwake(null);
        nullItem.gameObject.SetActive(false);
        getNGUICamera = GameObject.Find("FightCameras").GetComponent<Camera>();
        getTipCamera = GameObject.Find("TipsCamera").GetComponent<Camera>();

        // Each panel is looked up while its scene object is still active, because
        // `GameObject.Find` only returns active objects. The lookups happen before `CloseWindows`
        // in `Start` hides the panels.
        worldMap = GameObject.Find("WorldMapPanel").GetComponent<MapManage>();
        worldMap.InitAwake();
        mainWindow = GameObject.Find("MainPanel").GetComponent<MainWindow>();
        mainWindow.InitAwake();
        talkWindow = GameObject.Find("TalkPanel").GetComponent<TalkWindow>();

        MakeNumEffect = GameObject.Find("FightNumTweenUI").GetComponent<SceneFightNumManage>();
        systemTitleWnd = GameObject.Find("SystemTitlePanel").GetComponent<SystemTitleWindow>();
        systemTitleWnd.InitAwake();
        attrWindow = GameObject.Find("AttributePanel").GetComponent<AttributeWindow>();
        attrWindow.InitAwake();

        bagWindow = GameObject.Find("BagPanel").GetComponent<BagWindow>();
        bagWindow.InitAwake();

        taskWindow = GameObject.Find("TaskPanel").GetComponent<TaskWindow>();
        taskWindow.InitAwake();
        systemSetWindow = GameObject.Find("SystemSetPanel").GetComponent<SystemSetWindow>();
        systemSetWindow.InitAwake();
        saveWindow = GameObject.Find("SavePanel").GetComponent<SaveWindows>();
        saveWindow.InitAwake();
        readWindow = GameObject.Find("ReadPanel").GetComponent<ReadWindows>();
        readWindow.InitAwake();

        shopUI = GameObject.Find("NpcShopPanel").GetComponent<ShopWindow>();
        shopUI.InitAwake();

        wuGongWindow = GameObject.Find("WuGongPanel").GetComponent<WuGongWindows>();
        wuGongWindow.InitAwake();
        enterGameUI = GameObject.Find("EnterGameButtonPanel").GetComponent<MainMenu>();
        enterGameUI.InitAwake();
        bgWindow = GameObject.Find("UIBoxColliderPanel").GetComponent<UIBGWindow>();
        bgWindow.InitAwake();
        mimiMap = GameObject.Find("KGFMiniMapRoot").GetComponent<MiniMapManage>();
        mimiMap.Init();

        xuetiaoManage = GameObject.Find("SceneXueTiaoUI").GetComponent<SceneXueTiaoManage>();
        pickupItemWnd = GameObject.Find("PickUpItemPrompt").GetComponent<PickUpItemWindow>();
        pickupItemWnd.InitAwake();

        timeText = GameObject.Find("TimeLabelPrompt").GetComponent<ShowTimeLabelPrompt>();
        timeText.InitAwake();
        // Clones the time prompt, giving a second independent message channel for
        // `ShowTopTextPrompt`. The name becomes the original name with "2" appended through string
        // concatenation, for example "TimeLabelPrompt2".
        GameObject topT = (GameObject)Object.Instantiate(timeText.gameObject);
        topT.name = timeText.gameObject.name + 2;
        // The clone is placed under the same parent with the same local position, and its rotation
        // and scale are reset to identity.
        topT.transform.parent = timeText.transform.parent;
        topT.transform.localPosition = timeText.transform.localPosition;
        topT.transform.localEulerAngles = Vector3.zero;
        topT.transform.localScale = Vector3.one;
        topTimeText = topT.GetComponent<ShowTimeLabelPrompt>();
        topTimeText.InitAwake();

        talkShopWnd = GameObject.Find("ShopBossWnd").GetComponent<NPCTalkShopWnd>();
        talkShopWnd.InitAwake();
        diaoyuObj = GameObject.Find("DiaoYuPanel");
        // The fishing control is initialised through its child path before the root is
        // deactivated; `GameObject.Find` cannot locate it once inactive.
        diaoyuObj.transform.FindChild("Bottom/diaoyuUI/EventReceive").GetComponent<DiaoYuUIControl>().InitAwake();
        diaoyuObj.SetActive(false);

        labelTweenObj = GameObject.Find("LabelTweenUI").GetComponent<LabelTweenManage>();
        npcHeadWnd = GameObject.Find("3DWindowPanel").GetComponent<CloneAutoWindowManage>();
        deadWnd = GameObject.Find("RoleDeadWindow").GetComponent<HeroDeadWindow>();
        deadWnd.InitAwake();

        cheatWindow = GameObject.Find("GameCheatWindow").GetComponent<GameCheatWindow>();
        cheatWindow.InitAwake();
        dengluWindow = GameObject.Find("NetDengLuWindow").GetComponent<DengLuZhuCeWindow>();
        dengluWindow.InitAwake();

        chatUI = GameObject.Find("ChatUI").GetComponent<ChatManage>();
        chatUI.InitAwake();
        netShop = GameObject.Find("NetShopPanel").GetComponent<NetShopWindows>();
        netShop.InitAwake();

        taskShiCi = GameObject.Find("TaskTalkUI").GetComponent<TaskShiCiSelected>();
        taskShiCi.InitAwake();

        jihuoWnd = GameObject.Find("JiHuoPanel").GetComponent<UnJiHuoWindow>();
        jihuoWnd.InitAwake();
        zhizuoWnd = GameObject.Find("ZhiZuoGamePanel").GetComponent<ZhiZuoQunWindow>();
        zhizuoWnd.InitAwake();        

        sceneNameTweenWnd = GameObject.Find("GameSceneNameUI").GetComponent<SceneNameWindow>();
        sceneNameTweenWnd.InitAwake();
        
          
        modelCamera = GameObject.Find("NGUIModeCamera").GetComponent<Camera>();
        // The model camera is forced to orthographic projection with a fixed size and clip range,
        // whatever its scene settings are.
        modelCamera.transparencySortMode = TransparencySortMode.Orthographic;
        modelCamera.orthographic = true;
        modelCamera.orthographicSize = 0.8f;
        modelCamera.nearClipPlane = 2.9f;
        modelCamera.farClipPlane = 2000f;

        itemLayerBoxObj = GameObject.Find("PopBoxBGUI").GetComponent<BoxCollider>();
        // Starts hidden. Its `activeSelf` is what `Update` and `KeyDownOpenWindow` read as "a
        // popup layer is open" to block hotkeys.
        itemLayerBoxObj.gameObject.SetActive(false);  

        this.gameObject.SetActive(false);
    }	

	void Update() 
	{
        // Polls for volume changes each frame; `SetAllUISound` then re-syncs `saveUISound`.
        if (saveUISound != allUISoundSize)
        {
            SetAllUISound();
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            //如果弹出窗口层正在打开或者正在登陆过度层则无效
            if (itemLayerBoxObj.gameObject.activeSelf || Application.loadedLevelName 
                == "GameStart" || Application.loadedLevelName == "MainMenu")
            {
                return;
            }

            Actor curObj = Main.actorMgr.GetCurControlActor();
            if (curObj != null && curObj.stateCtrl.IsDead())
            {
                return;
            }

            if (mimiMap.GetMiniMapObject() == null)
            {
                return;
            }
            // M is ignored in the UI state unless the area map is what is showing, and always
            // ignored while Talking.
            if ((Main.stateMgr.getCurrState() == GameStateManager.GameState.UI && !worldMap.GetAreaMapActive())
                || Main.stateMgr.getCurrState() == GameStateManager.GameState.Talking)
            {
                return;
            }
            // When neither the UI background nor the full minimap is open, M opens the area map.
            // Otherwise it only closes, and only if the background is active and the full minimap
            // is open.
            if (!isOpenUIVisible && !mimiMap.IsFullMiniMap())
            {
                // `GetGameState(0)` is true only in the Fighting, Normal, PopUI and UI states.
                if (!uiInterface.GetGameState(0))
                {
                    return;
                }

                // Scenes that `itemMgr` reports as invalid show a red prompt instead of the map.
                if (!Main.itemMgr.SceneMapIsValid(Application.loadedLevelName))
                {
                    ShowPromptText(Localization.Localize("MapManage-openAreaMap"), (int)ColorStyle.Red);
                    return;
                }
                SetGameState(0);
                mainWindow.Close();
                worldMap.OpenAreaMap(null);
                mimiMap.SetBtnControlMiniMap(false);
                OpenUIBGBox(true);
            }
            else
            {
                if (bgWindow.gameObject.activeSelf && mimiMap.IsFullMiniMap())
                {                    
                    SetGameState(GameState.RUNNING);
                    CloseWorldMap();
                    mimiMap.CloseFullMap(false);
                    mimiMap.SetMiniMapStates(mimiMap.SaveChangeMapState);
                    mimiMap.SetBtnControlMiniMap(true);
                    CloseUIBGBox();
                }
            }
            // The open sound plays whenever the M handling gets past the early returns, even when
            // the else branch found nothing to close.
            Object obj = Main.assetMgr.queryConstAsset("dakaijiemian_S", ABdataType.Sound);
            if (obj != null)
            {
                NGUITools.PlaySound((AudioClip)obj,Main.audioMgr.getEffectVolume());
            }
        }
		// Space confirms the pickup prompt while it is shown.
		if (pickupItemWnd.gameObject.activeSelf && Input.GetKeyDown(KeyCode.Space))
		{
			pickupItemWnd.SurePickUpItem(null);
		}
        if (Input.GetKeyDown(KeyCode.F1))
        {
            KeyDownOpenWindow(0, attrWindow.gameObject);
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            KeyDownOpenWindow(1, bagWindow.gameObject);
        }
        if (Input.GetKeyDown(KeyCode.F3))
        {
            KeyDownOpenWindow(2, wuGongWindow.gameObject);
        }
        if (Input.GetKeyDown(KeyCode.F4))
        {
            KeyDownOpenWindow(3, worldMap.gameObject);
        }
        // F5 always toggles the task panel. Q does the same except in the Fighting state.
        if (Input.GetKeyDown(KeyCode.F5) || Input.GetKeyDown(KeyCode.Q))
        {
            if (Input.GetKeyDown(KeyCode.Q))
            {
                if (Main.stateMgr.getCurrState() == GameStateManager.GameState.Fighting)
                {
                    return;
                }
            }
            KeyDownOpenWindow(4, taskWindow.gameObject);
        }
        if (Input.GetKeyDown(KeyCode.F6))
        {
            KeyDownOpenWindow(5, systemTitleWnd.gameObject);
        }
	}
    /// <summary>
    /// Index mapping: 0 attributes, 1 bag, 2 wugong, 3 world map, 4 tasks, 5 system title. Whether
    /// `openObj` is active decides open or close. Any popup layer, selected chat input, naming or
    /// skill input window, shop alert, save popup, poem panel or an item drag in progress blocks
    /// the key.
    /// </summary>
    void KeyDownOpenWindow(int index, GameObject openObj)
    {        
        if (itemLayerBoxObj.gameObject.activeSelf || chatUI.GetTextSelected() ||
            LingWuSureWindow.IsOpenSkillInputNameWnd() || 
            OneItemDragEvent.mouseState == UIDragMouseState.MouseDrag
            || SaveGamePopWnd.IsOpenSaveGamePopWnd() || taskShiCi.gameObject.activeSelf
            || SkillInputManage.IsOpenSkillInputWnd() || ShopAlertManage.IsOpenAlertWnd())
        {
            return; 
        }

        Actor curObj = Main.actorMgr.GetCurControlActor();
        if (curObj != null && curObj.stateCtrl.IsDead())
        {
            return;
        }

        if (Application.loadedLevelName == "GameStart" || Application.loadedLevelName 
            == "MainMenu")
        {
            return;
        }
        // Hotkeys only act in the Fighting, Normal and UI states.
        GameStateManager.GameState gameState = Main.stateMgr.getCurrState();
        if (gameState == GameStateManager.GameState.Fighting ||
            gameState == GameStateManager.GameState.Normal ||
            gameState == GameStateManager.GameState.UI)
        {
            string sound = string.Empty;
            if (!(openObj.activeSelf))
            {
                if (index == 0)
                {
                    OpenAttributeWindow();
                }
                else if (index == 1)
                {
                    OpenBagWindow();
                }
                else if (index == 2)
                {
                    OpenWuGongWindow();
                }
                else if (index == 3)
                {
                    OpenWorldMap();
                }
                else if (index == 4)
                {
                    OpenTaskWindow();
                }
                else if (index == 5)
                {
                    OpenSystenTitleWnd();
                }
                sound = "dakaijiemian_S";
            }
            else
            {
                // Cleared before closing, because the `Close*` methods reset `isNotCloseBG` only
                // when they receive a sender GameObject, and they receive null here.
                UIBGWindow.isNotCloseBG = false;
                if (index == 0)
                {
                    CloseAttributeWindow();
                }
                else if (index == 1)
                {
                    CloseBagWindow();
                }
                else if (index == 2)
                {
                    CloseWuGongWindow();
                }
                else if (index == 3)
                {
                    CloseWorldMap();
                }
                else if (index == 4)
                {
                    CloseTaskWindow();
                }
                else if (index == 5)
                {
                    CloseSystemTitleWnd();
                }
                sound = "guanbijiemian_S";
                // After closing, any drag in progress is cancelled and every tip panel is hidden.
                OneItemDragEvent.mouseState = UIDragMouseState.MouseRollOut;
                CloseAllTipsUI();
            }
            // A missing sound asset makes the toggle silent; it is not an error.
            Object obj = Main.assetMgr.queryConstAsset(sound, ABdataType.Sound);
            if (obj != null)
            {
                NGUITools.PlaySound((AudioClip)obj, Main.audioMgr.getEffectVolume());
            }
        }
    }
    #endregion
	#region 进入游戏
	//-----------游戏登陆处理系统---------------
	//清除某个内功特效对象
    public static void ClearEffectObj(int id)
    {
        mainWindow.ClearEffect(id);
    }    
	
	//打开内功窗口
    public static void OpenNeiGongWindows()
    {
        // `OpenNeiGongWnd` is called even when `OpenAttributeWindow` returned early because the
        // actor is dead or the state blocks it.
        uiInterface.OpenAttributeWindow();
        uiInterface.attrWindow.OpenNeiGongWnd();
    }
	//查看他人时打开他人的 点击谁打开的。
    public static void OtherOpenNeiGongWindow(int nID)
    {
        uiInterface.OpenAttributeWindow();
        // Selects the role whose data to show before switching the attribute panel to its neigong
        // view.
        uiInterface.attrWindow.OpenSelectedRoleNeiGong(nID);
        uiInterface.attrWindow.OpenNeiGongWnd();
    }
	
	//播放场景名表演
    public static void PlaySceneNameTween(string name)
    {
        uiInterface.sceneNameTweenWnd.PlayTween(name);
    }
	//刷新角色界面的内功
    public static void FlushAttNeiGongMsg()
    {
        uiInterface.attrWindow.MaskShowNeiGong();
    }
    /// <summary>
	/// 显示内功特效
    /// </summary>
    public static void ShowNeiGongEffect(Transform mParent, UINeiGongMessage ngMsgObj, 
        NeiGong ngData, float startSize = 0.14f)
    {
        // Scans the whole whitelist without breaking. Because the IDs are unique, at most one
        // effect is created. If the ID is absent, nothing is instantiated and `ngMsgObj` is left
        // unchanged.
        for (int i = 0; i < uiInterface.neigongIDs.Length; i++)
        {
            if (ngData.neiGongInfo.nID == uiInterface.neigongIDs[i])
            {
                GameObject go = (GameObject)Object.Instantiate(GetCheckNeiGongPrefab(ngData.neiGongInfo.nID));
                // The effect is parented under `mParent` with zero local position and rotation and
                // unit scale, so it sits exactly on its slot.
                go.transform.parent = mParent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                // Copies the neigong data onto the slot script, so the slot can show tips without
                // looking the data up again.
                ngMsgObj.neigongEffectObj = go;
                ngMsgObj.neigongID = ngData.neiGongInfo.nID;
                ngMsgObj.neigongLevel = ngData.nLevel;
                ngMsgObj.neigongName = ngData.neiGongInfo.szName;
                ngMsgObj.neigongTips = ngData.neiGongInfo.szTips;
                ngMsgObj.neigongType = ngData.neiGongInfo.eType;
                ngMsgObj.buffList = ngData.neiGongInfo.buffList;
                ngMsgObj.nGSourceData = ngData;
                // Every particle system in the effect gets the same start size, default 0.14, so
                // the effect scales to the UI slot.
                ParticleSystem[] psAll = go.GetComponentsInChildren<ParticleSystem>();
                for (int j = 0; j < psAll.Length; j++)
                {
                    psAll[j].startSize = startSize;
                }
            }
        }
    }
    static GameObject GetCheckNeiGongPrefab(int id)
    {
        // Returns the first loaded prefab whose name matches the ID. ID 5632 uses the prefab named
        // "5505" and 5612 uses "5507"; any other ID must match its own decimal text, for example
        // 5500 → "5500". Returns null when nothing matches.
        foreach (GameObject obj in uiInterface.ngEffects)
        {
            if (id == 5632)
            {
                if (obj.name == "5505")
                {
                    return obj;
                }
            }
            else if( id == 5612 )
            {
                if (obj.name == "5507")
                {
                    return obj;
                }
            }
            else if (id.ToString() == obj.name)
            {
                return obj;
            }
        }
        return null;
    }
	//显示内功特效2。返回一个特效obj
	public static GameObject ShowNeiGongEffect(Transform mParent, int ngID, float startSize= 0.14f)
	{
		// Same creation as the first overload, without a message object. It returns the new
		// instance, or null when `ngID` is not in the whitelist.
		for (int i=0;i<uiInterface.neigongIDs.Length;++i) 
		{		
			if(uiInterface.neigongIDs[i]== ngID)
			{
                GameObject go = (GameObject)Object.Instantiate(GetCheckNeiGongPrefab(ngID));
				go.transform.parent = mParent;
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localScale = Vector3.one;
                ParticleSystem[] psAll = go.GetComponentsInChildren<ParticleSystem>();
                for (int j = 0; j < psAll.Length; j++)
                {
                    psAll[j].startSize = startSize;
                }
				
				return go;
			}
		}
		
		return null;
	}
	#endregion
	#region 游戏制作群端
	//-------制作群端的系统-------------
	//打开 制作群端的面板
	public void OpenGameZhiZuoQun(GameObject go)
	{
		// The sender's name picks the mode. A sender named like this object means the game ended:
		// all windows close and the UI state is set before the panel opens. Any other sender only
		// hides the enter-game panel.
		isGameOver = go.name == this.gameObject.name;
		//ui enter game 界面的
		enterGameUI.Close();
		if (isGameOver)
		{
			CloseWindows();
			SetGameState(0);
			MiniMapManage.SetMimiMapVisible(true);
			mainWindow.Close();
		}
		zhizuoWnd.Open(isGameOver);		
		OpenUIBGBox(true);
	}
	//关闭 制作群端面板
	public void CloseGameZhiZuoQun()
	{
		// In game-over mode, closing loads the main menu and clears the flag. In either mode the
		// enter-game panel is shown again.
		if (isGameOver)
		{
			Main.sceneMgr.LoadMainMenu(false);
			isGameOver = false;
		}
		zhizuoWnd.Close();			
		CloseUIBGBox();
		enterGameUI.Open();
	}
	//制作群端 说明书 选择分辨率用
	public static void SetGameFenBianLv()
	{
		uiInterface.systemSetWindow.SetFenBianLv();
	}
	public void OpenJiHuoGameWindow()
	{
		// Opens `dengluWindow` over the full-screen background. `PlayLogEndShowEnterGame` uses
		// this when the login window was active at start.
		dengluWindow.Open();		
		OpenUIBGBox(true);
	}
	public void CloseJiHuoGameWindow()
	{
		dengluWindow.Close();	
		// Closing this window exits the application.
		Application.Quit();	
	}
	#endregion
	#region 创建 游戏内操作系统
	//截取屏幕为黑场
    public static void CreateScreenBlackTween(MainTaskNode node, float time= 3f, bool isCanDel = false)
    {
        // Only the first call instantiates the black-screen prefab, stores `time` and starts the
        // fade. While that object exists, later calls only replace the talk data, and their `time`
        // is ignored.
        if (screenTweenObj == null)
        {
            tweenTime = time;
            screenTweenObj = (GameObject)Object.Instantiate(Resources.Load("UIResource/Prefabs/DynamicCreate/TweenScreen", typeof(GameObject)));
            screenTweenObj.transform.localPosition = Vector3.zero;
            screenTweenObj.transform.localEulerAngles = Vector3.zero;
            bgBlack = screenTweenObj.transform.FindChild ("Camera/Panel").GetComponent<SetBGBlock>();
            bgBlack.SetStartTalkData(node, isCanDel);
            bgBlack.Play(false, tweenTime);
        }else
        {
            bgBlack.SetStartTalkData(node, isCanDel);
        }
    }
	//清除屏幕为黑场cg
    public static void ClearScreenBlack()
    {
        if (screenTweenObj != null)
        {
            // Plays the fade back with the stored duration. The reference is then dropped, so the
            // next `CreateScreenBlackTween` builds a new object.
            bgBlack.Play(true, tweenTime);
        }
        screenTweenObj = null;
    }
	//新手wnd入口
    public static void GetItemTypeShowXinShouWnd(Item item, XinShouItemType xsItemType)
    {        
    }
    public static void LearnNGOpenXSWnd()
    {
    }
	//----------------------------------------
	#endregion
	#region 游戏逻辑用方法
	//更新角色血条状态
    public static void UpdateRoleNameVisible(RoleStatus roleStatus)
    {
        uiInterface.xuetiaoManage.SetXueTiaoObjVisible(roleStatus);
    }
	//角色死亡重生UI打开方法
    public static void RoleReLife()
    {
        uiInterface.deadWnd.RoleReLife();
    }
	//死亡重生界面
    public static void ReLifeItemPrompt()
    {
        // The death-screen item prompt goes straight to the net shop through `deadWnd`.
        uiInterface.deadWnd.GoToNetShop();
    }	
	#endregion
	#region 灵武UI相关
	//打开灵武输入诗词面板
    public static void OpenShiCiInputWindow(string tishiMsg, 
        string result, bool isOver = false)
    {
        // While the poem panel is active, `KeyDownOpenWindow` ignores every window hotkey.
        uiInterface.taskShiCi.Open(tishiMsg, result, isOver);
    }
    #endregion
	#region 游戏动画表现系统
	//淡入淡出脚本加入
    public static CameraFadeInOrOut AddCameraFadeInOrOut()
    {
        // The fade component is added to the main camera once and cached. Later calls reuse it
        // until `ClearCameraFadeInOut` destroys it.
        if (cameraFadeInOutObj == null)
        {
            cameraFadeInOutObj = Main.cameraMgr.GetMainCamera().gameObject.AddComponent<CameraFadeInOrOut>();
            cameraFadeInOutObj.fadeTexture = (Texture2D)Resources.Load("UIResource/Texture/brick 1", typeof(Texture2D));
        }
        return cameraFadeInOutObj;
    }
	//开始船移动事件表现
    public static void StartShipTask(string taskid)
    {
		// Records the task before anything else, so `ClearShipTask` can advance it. Switching to
		// the CG state makes `GetGameState` refuse every window while the scene plays.
		curTaskId = taskid;
        Main.stateMgr.setCurrState(GameStateManager.GameState.CG);       
        AddCameraFadeInOrOut();
        cameraFadeInOutObj.eventObj = uiInterface.gameObject;
        // The fade script gets this object and a method name as its callback. `FadeOutFunction`
        // then spawns the ship, so the ship only appears once the screen has faded out.
        cameraFadeInOutObj.cameraOutFunName = "FadeOutFunction";
        cameraFadeInOutObj.FadeOut();
        Actor actor = Main.actorMgr.GetMajor();
        // Stops the major actor and clears the selection, so nothing moves or stays targeted
        // during the ship sequence.
        actor.moveCtrl.StopMoving();
        Main.actorMgr.SetSelectedActor(null);        
    }
    private void FadeOutFunction()
    {
        OpenShipTask();
    }
	//打开船移动事件表现
    public static void OpenShipTask()
    {
        // Each call spawns a new ship at the origin turned 193° about Y and overwrites `shipObj`.
        shipObj = (GameObject)Object.Instantiate(Resources.Load("UIResource/Prefabs/PublicPrefabs/ShipObj"));
        shipObj.transform.localPosition = Vector3.zero;
        shipObj.transform.localEulerAngles = new Vector3(0, 193, 0);
        shipObj.transform.localScale = Vector3.one;
    }
	//船动画 结束事件/调事件系统。
	public static void ClearShipTask()
	{
		// Advances the stored task once and clears it; any further call does nothing until
		// `StartShipTask` runs again.
		if (curTaskId != string.Empty) 
		{
			Main.taskMgr.GoNext(curTaskId, string.Empty);
			curTaskId = string.Empty;
		}
	}
	//删除船对象
    public static void DelShip()
    {
        if (shipObj != null)
        {
            // The ship's movement data is reset before the object is destroyed, and the reference
            // is cleared so the checks below see null.
            shipObj.GetComponent<ShipMoveManage>().ResetData();
            Object.Destroy(shipObj);
            shipObj = null;
        }
    }
    public static void ClearCameraFadeInOut()
    {
        // Removes the component immediately, so a following `AddCameraFadeInOrOut` adds a fresh
        // one.
        GameObject.DestroyImmediate(cameraFadeInOutObj);
        cameraFadeInOutObj = null;
    }
	//设置船相机为追踪模式
    public static void SetXiHuCameraLock()
    {
        // Camera lock is applied only while a ship spawned by `OpenShipTask` exists.
        if (shipObj != null)
        {
            shipObj.GetComponent<ShipMoveManage>().SetCameraLockTarget();
        }
    }	
	//设置船移动动画为逼真模式。
    public static void SetXiHuShipTweenMove()
    {
        if (shipObj != null)
        {
        }
    }
	//清除场景血条数据
    public static void ClearSceneXueTiao()
    {
        uiInterface.xuetiaoManage.ClearAllXueTiao();
    }
	//船移动动画2 cg动画
    public static void ShipMoveVideo()
    {
        // Uses a separate reference from `shipObj`, so `DelShip` and the camera-lock methods do
        // not act on this second ship.
        shipObj2 = (GameObject)Object.Instantiate(Resources.Load("UIResource/Prefabs/PublicPrefabs/ShipObj3"));
        shipObj2.transform.localPosition = Vector3.zero;
        shipObj2.transform.localEulerAngles = new Vector3(0, -167, 0);
        shipObj2.transform.localScale = new Vector3(2, 2, 2);
    }
    public static void CreateMovieUI(MovieTexture movieObj, GameObject eventObj= null, 
        string funName= "")
    {
        // Each call builds a new movie root on the tips camera's layer and replaces
        // `nguiPlayMovie`.
        GameObject go = (GameObject)Object.Instantiate(Resources.Load(
            "UIResource/Prefabs/PublicPrefabs/MovieRoot"));
        go.layer = getTipCamera.gameObject.layer;
        go.name = "MovieRoot";
        go.transform.localPosition = Vector3.zero;
        go.transform.eulerAngles = Vector3.zero;
        go.transform.localScale = new Vector3(0.004166f, 0.004166f, 0.004166f);

        uiInterface.nguiPlayMovie = go.transform.FindChild("Camera/Anchor/Panel/MovieUI").
            GetComponent<NGUIMovieControlWindow>();
        uiInterface.nguiPlayMovie.InitAwake(movieObj);
        // The completion callback is set only when a target object is given; otherwise the movie
        // control keeps its defaults.
        if (eventObj != null)
        {
            uiInterface.nguiPlayMovie.eventObj = eventObj;
            uiInterface.nguiPlayMovie.eventFunction = funName;
        }
    }
    #endregion
	#region 游戏重要系统
    //---------网络聊天界面------------
    public void GetServerChatMessage(string userName, string msg, int colorTypeIndex = -1)
    {
        chatUI.GetServerChatMessage(userName, msg, colorTypeIndex);
    }
    public void OpenAndCloseChatControl(GameObject go)
    {
        chatUI.OpenAndClose();
    }
    //刷新网络商店物品
    public static void FlushNetShopBag(bool isIntoPage= false)
	{
		uiInterface.netShop.FlushBag(isIntoPage);
	}
	//--------------------------登陆注册激活系统----------------
	//开始游戏 打开激活ui
    public void EnterGameOpenJiHuo()
    {
        // The activation window is put in its non-enter-game mode before it opens, and the
        // enter-game panel is hidden.
        jihuoWnd.EnterGameOpen(false);
        jihuoWnd.Open();
        enterGameUI.Close();
        OpenUIBGBox(true);
    }
	//开始游戏关闭激活ui
    void EnterGameCloseJiHuo()
    {
        // Used by `CloseSystemSetWindow` in the menu scenes to restore the enter-game panel.
        jihuoWnd.Close();        
        CloseUIBGBox();
        enterGameUI.Open();
    }
	//打开激活面板
    public void OpenJiHuoAndFanJiHuoWnd()
    {
        // Standard open sequence: refuse in blocked states, close everything, enter the UI state,
        // then show the panel with the minimap visible and the main window hidden.
        if (!GetGameState(0))
        {
            return;
        }
        CloseWindows();
        SetGameState(0);		
		jihuoWnd.Open();
		MiniMapManage.SetMimiMapVisible(true);
		mainWindow.Close();
    }
	//关闭激活游戏面板
	public void CloseJiHuoAndFanJiHuoWnd()
	{     
        jihuoWnd.Close();
        // Index 3 returns to Normal and shows the floating numbers again, without the
        // `actorMgr.OpenUI` call the other indexes make.
        SetGameState(3);
        mainWindow.Open();
		MiniMapManage.SetMimiMapVisible(false);

		CloseUIBGBox();
	}
	//打开系统菜单面板
    public void OpenSystenTitleWnd()
    {
        if (!GetGameState(0))
        {
            return;
        }
        CloseWindows();
        SetGameState(0);
        systemTitleWnd.Open();
        MiniMapManage.SetMimiMapVisible(true);
        mainWindow.Close();
    }
    public void CloseSystemTitleWnd()
    {
        systemTitleWnd.Close();
        SetGameState(GameState.RUNNING);
        mainWindow.Open();
        MiniMapManage.SetMimiMapVisible(false);

        CloseUIBGBox();
    }
    //-------------------------网络商店系统--------------------
    public static void OpenNetShopInStatic()
    {
        uiInterface.OpenNetShop();
    }
    public void OpenNetShop()
    {
        if (!GetGameState(0))
        {
            return;
        }
        CloseWindows();
        SetGameState(0);
        netShop.Open(netShopNpcID);
        MiniMapManage.SetMimiMapVisible(true);
        mainWindow.Close();
        // If the controlled actor is dead, the death window is closed so the shop can take its
        // place. `CloseNetShop` reopens it for a dead actor.
        Actor curPeson = Main.actorMgr.GetCurControlActor();
        if (curPeson != null && curPeson.stateCtrl.IsDead())
        {
            uiInterface.CloseRoleDeadWindow();
        }
    }
    public void CloseNetShop()
    {	
        netShop.Close();      
        SetGameState(3);
        mainWindow.Open();
        MiniMapManage.SetMimiMapVisible(false);
        Actor curPeson = Main.actorMgr.GetCurControlActor();
        if (curPeson != null && curPeson.stateCtrl.IsDead())
        {
            FightUIInterface.HeroDeadOpenWindow();
        }
    }

	//打开登陆面板
	public static void OpenDengLuNetWindow()
	{
		uiInterface.dengluWindow.Open();
		// The enter-game panel is hidden only if it is showing, so the login window is not stacked
		// over it.
		if(uiInterface.enterGameUI.gameObject.activeSelf)
		{
			uiInterface.enterGameUI.Close();
		}
	}
	//关闭登陆面板
	public static void CloseDengLuNetWindow()
	{
		uiInterface.dengluWindow.Close();
	}
	/// <summary>
	/// 设置道具栏可见与否
	/// </summary>
	public static void SetDaoJuLanActive(bool state)
	{
		mainWindow.SetDaoJuLanActive(state);
	}
	/// <summary>
	/// 子对象可见是否
	/// </summary>
	public static void SetDaoJuLanChildrenVisible(bool flag)
	{
		mainWindow.SetDaoJuChildrenVisible(flag);
	} 	
	#endregion
	#region 游戏大世界 UI系统


	//角色死亡UI弹出
    public static void HeroDeadOpenWindow(bool state= false)
    {
        // The coroutine is started by name, so `CloseAllUIWindows` must keep that exact name. The
        // window closing waits until the end of the frame, while the death window shows at once.
        uiInterface.StartCoroutine("CloseAllUIWindows");
        uiInterface.SetGameState(0);
        uiInterface.deadWnd.Display(state);
        // Refreshes every part of the main window, so it shows current data behind the death
        // window.
        mainWindow.Display(UIUpdateDataType.All, 0);
        Actor curPeson = Main.actorMgr.GetCurControlActor();
        if (curPeson != null && curPeson.stateCtrl.IsDead())
        {
			// A dead actor cannot keep an item held on the cursor; the drag is dropped here.
			OneItemDragEvent.UpDragItem();
            return;
        }
    }
    IEnumerator CloseAllUIWindows()
    {		
        // If the net shop is open when the closing runs, the windows and background are left
        // alone, so a shop opened from the death screen stays up.
        yield return new WaitForEndOfFrame();
		//主UI打开下不关掉UI
        if (!netShop.gameObject.activeSelf )
        {
            uiInterface.CloseWindows();
            CloseUIBGBox();
        }
    }
	//隐藏Maiin ui面板
    public static void SetHideMainUI()
    {
        // The main window is hidden only if the state is still Talking at the end of the frame.
        uiInterface.StartCoroutine(OpenMainWindow());
    }
    public static void ShowNpcHeadWindow(GameObject obj, string msg, float time = 2f)
    {
        uiInterface.npcHeadWnd.MakeAutoWnd(obj, msg, time);
    }
    private static IEnumerator OpenMainWindow()
    {
        yield return new WaitForEndOfFrame();
        if (Main.stateMgr.getCurrState() == GameStateManager.GameState.Talking)
        {
            SetMainWindow(false);
        }
    }
    public static void GetBoxItems(ArrayList arr)
    {
        // Index 2 in `SetGameState` behaves like 0 and enters the UI state before the pickup
        // prompt appears.
        uiInterface.SetGameState(2);
        uiInterface.pickupItemWnd.Display(arr);
    }
    public static void PickUpItem(DropBag i_DropBag)
    {
        uiInterface.SetGameState(2);
        uiInterface.pickupItemWnd.PickUpItem(i_DropBag);
    }
    /// <summary>
    /// 角色升级提示
    /// </summary>
    public static void MakeRoleLevelPrompt(RoleStatus status)
    {
        // Reaching level 2 opens the "levelUp" tutorial prompt, but only for the actor currently
        // controlled.
        if (status.nLevel == 2)
        {
            Actor curA = Main.actorMgr.GetCurControlActor();
            if (curA != null)
            {
                if (curA.GetObject() == status.obj)
                {
                    Main.xinshouMgr.ShowPromptWindow("levelUp");
                }
            }
        }
        //npc 升级说话
        uiInterface.labelTweenObj.CreateCloneNum(status.obj, status.szName + 
            Localization.Localize("FightUIInterface-LevelUp0") + status.nLevel + 
            Localization.Localize("FightUIInterface-LevelUp1"),
             "00ffff");
    }
    /// <summary>
	/// 后去经验为整数
    /// </summary>
    public static void MakeRoleAddExpPrompt(RoleStatus status, int expValue)
    {
        // A zero gain shows nothing. Otherwise the text reads "+N" plus a localized suffix in
        // magenta, for example "+25…".
        if (expValue == 0)
        {
            return;
        }
        uiInterface.labelTweenObj.CreateCloneNum(
            status.obj, "+" + expValue + Localization.Localize("FightUIInterface-EXPValue"), "ff00ff");
    }
	//打开钓鱼界面
    public static void SetDiaoYuWndVisible(bool isShow)
    {
        // The fishing panel and the main window/minimap are toggled in opposite directions.
        uiInterface.diaoyuObj.SetActive(isShow);
        mainWindow.gameObject.SetActive(!isShow);
        uiInterface.mimiMap.SetMiniMapStates(!isShow);
        if (isShow)
        {
            AudioClip clip = (AudioClip)Main.assetMgr.queryConstAsset(
                "tanchuerjikuang_S", ABdataType.Sound);
            if (clip != null)
            {
                NGUITools.PlaySound(clip, Main.audioMgr.getEffectVolume());
            }
            // The panel is already visible at this point. The UI state is only entered when
            // `GetGameState(0)` allows it; otherwise the state is left unchanged.
            if (!uiInterface.GetGameState(0))
            {
                return;
            }
            uiInterface.SetGameState(0);
        }
        else
        {
            uiInterface.SetGameState(GameState.RUNNING);
        }
    }
	//打开主线剧情跳过
    public static void OpenSureSkipStory(string msg)
    {
        PopUpWindowManage.popObj.OpenStoryPrompt(msg);
    }
	//打开tween字体效果
    public static void ShowPromptText(string str, int color = (int)ColorStyle.White, float time = 3f)
    {
        // `color` is a `ColorStyle` value passed as int, as in `(int)ColorStyle.Red` elsewhere in
        // this class.
        uiInterface.timeText.ShowText(str, time, color);
    }
	//透明度改成黑色 显示tween字体效果
    public static void NGUILabelShowPromptText(string str, float time= 3f)
    {
        uiInterface.timeText.ShowNGUIText(str, time);
    }
    //获取游戏的状态
    //index： 0 wnd ， 1 esc ， 2 出入
    private bool GetGameState(int index)
    {
        // Result table, indexes 0/1/2: Fighting gives true/true/false; ChangeScene gives
        // false/true/false; Normal gives true for all three; PopUI and UI give true/false/false.
        // CG, Init, ModalUI, None, Saving and Talking give false for all three. A state not
        // listed, or any other index, returns true.
        GameStateManager.GameState state = Main.stateMgr.getCurrState();
        bool status = true;
        switch (state)
        {
            case GameStateManager.GameState.CG:
                if (index == 0) status = false;
                else if (index == 1) status = false;
                else if (index == 2) status = false;
                break;
            case GameStateManager.GameState.ChangeScene:
                if (index == 0) status = false;
                else if (index == 1) status = true;
                else if (index == 2) status = false;
                break;
            case GameStateManager.GameState.Fighting:
                if (index == 0) status = true;
                else if (index == 1) status = true;
                else if (index == 2) status = false;
                break;
            case GameStateManager.GameState.Init:
                if (index == 0) status = false;
                else if (index == 1) status = false;
                else if (index == 2) status = false;
                break;
            case GameStateManager.GameState.ModalUI:
                if (index == 0) status = false;
                else if (index == 1) status = false;
                else if (index == 2) status = false;
                break;
            case GameStateManager.GameState.None:
                if (index == 0) status = false;
                else if (index == 1) status = false;
                else if (index == 2) status = false;
                break;
            case GameStateManager.GameState.Normal:
                if (index == 0) status = true;
                else if (index == 1) status = true;
                else if (index == 2) status = true;
                break;
            case GameStateManager.GameState.PopUI:
                if (index == 0) status = true;
                else if (index == 1) status = false;
                else if (index == 2) status = false;
                break;
            case GameStateManager.GameState.Saving:
                if (index == 0) status = false;
                else if (index == 1) status = false;
                else if (index == 2) status = false;
                break;
            case GameStateManager.GameState.Talking:

                if (index == 0) status = false;
                else if (index == 1) status = false;
                else if (index == 2) status = false;
                break;
            case GameStateManager.GameState.UI:
                if (index == 0) status = true;
                else if (index == 1) status = false;
                else if (index == 2) status = false;
                break;
        }
        return status;
    }
    //切换游戏的状态
    //index： 0 打開界面 ， 3 关闭界面
    private void SetGameState(int index)
    {
        // Indexes 0 and 2 enter the UI state, clear the scene health bars and hide the floating
        // numbers. Index 1 enters PopUI, and index 3 returns to Normal and shows the numbers
        // again. Any other index changes no state.
        if (index == 0 || index == 2)
        {
            Main.stateMgr.setCurrState(GameStateManager.GameState.UI);
            uiInterface.xuetiaoManage.ClearAllXueTiao();
            MakeNumEffect.SetTextVisible(false);
        }
        else if (index == 1)
        {
            Main.stateMgr.setCurrState(GameStateManager.GameState.PopUI);
        }
        else if (index == 3)
        {
            Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
            MakeNumEffect.SetTextVisible(true);
        }
        // Every index except 3 calls `actorMgr.OpenUI`, including indexes that matched no branch
        // above.
        if (index != 3)
        {
            Main.actorMgr.OpenUI();
        }
        // Each call resets the cursor to default at the end of the frame. Running after the frame
        // lets this override a cursor set elsewhere in the same frame.
        StartCoroutine(SetMouseStyle());
    }
    IEnumerator SetMouseStyle()
    {
        yield return new WaitForEndOfFrame();
        Main.MouseSet.ChangeMousesor(MouseType.Default);
    }
    public static void StaticSetGameState(int index)
    {
        uiInterface.SetGameState(index);
    }
    //当前任务阶段
    public static void CurrentTaskStates(bool isTask)
    {
        // Does nothing after game over.
        if (uiInterface.isGameOver)
        {
            return;
        }
        // With no task active, the minimap returns and the health bars are cleared.
        if (!isTask)
        {
            uiInterface.mimiMap.SetMiniMapStates(true);
            uiInterface.xuetiaoManage.ClearAllXueTiao();
        }
        else
        {
            // When a task starts with the full minimap open over the background, the map and
            // windows are closed at the end of the frame.
            if (bgWindow.gameObject.activeSelf && uiInterface.mimiMap.IsFullMiniMap())
            {
                uiInterface.StartCoroutine(CloseUIFunc());
            }
        }
        if (isTask)
		{
            // A task start clears floating numbers, tips, health bars and any drag. The deferred
            // close below only acts if the state has become Talking by then.
            MakeNumEffect.ClearAllClonNum();
            CloseAllTipsUI();
            uiInterface.xuetiaoManage.ClearAllXueTiao();
			OneItemDragEvent.mouseState = UIDragMouseState.MouseRollOut;            
            uiInterface.StartCoroutine(CloseAllUIFunc());
        }
    }
    static IEnumerator CloseAllUIFunc()
    {
        yield return new WaitForEndOfFrame();
        if (Main.stateMgr.getCurrState() == GameStateManager.GameState.Talking)
        {
            // Passing whether the talk window is active keeps an open dialogue visible while every
            // other panel closes.
            uiInterface.CloseWindows(talkWindow.gameObject.activeSelf);
            uiInterface.mimiMap.CloseFullMap(false);
            mainWindow.gameObject.SetActive(false);
            uiInterface.mimiMap.SetMiniMapStates(false);            
        }
    }
    static IEnumerator CloseUIFunc()
    {
        yield return new WaitForEndOfFrame();
        uiInterface.mimiMap.CloseFullMap(false);
        uiInterface.CloseWindows();
    }
    //刷新背包数据
    public static void FlushBeiBaoData()
    {
        uiInterface.bagWindow.FlushBeiBaoData();
    }
    /// <summary>
    /// 显示任务提示
    /// </summary>
    public static void ShowTaskPrompt(List<MiniMapTaskPos> taskList)
    {
        uiInterface.mimiMap.ShowTaskPrompt(taskList);
    }
    #endregion
	#region 游戏内UI背景特效
	/// <summary>
	/// 打开UI背景
	/// </summary>
	public static void OpenUIBGBox(bool isShowBG = true)
	{
        // `bgWindow` is null until `InitAwake`; calls made before then do nothing.
        if (bgWindow != null)
        {
            bgWindow.Open(isShowBG);
        }
	}
	/// <summary>
	/// 关闭UI背景
	/// </summary>
	public static void CloseUIBGBox()
	{
        if (bgWindow != null)
        {
		    bgWindow.Close();
        }
	}
	public void OpenSystemWindow()
	{
		if (!GetGameState(0))
		{
			return;
		}
		// Unlike most openers, this one sets the state before `CloseWindows`, and it shows no
		// panel of its own.
		SetGameState(0);
		CloseWindows();
		MiniMapManage.SetMimiMapVisible(true);
		mainWindow.Close();
	}
	public void CloseSystemWindow()
	{
		SetGameState(GameState.RUNNING);
		MiniMapManage.SetMimiMapVisible(false);
		mainWindow.Open();		
	}
    public static bool isOpenUIVisible
    {
        // True while the full-screen UI background is active. `Update` reads it as "some UI is
        // open".
        get { return bgWindow.gameObject.activeSelf; }
    }
	#endregion
	#region 调整格子
    public static void OnDicscardItem(OneItemDragEvent dragObj)
    {
        mainWindow.FlushDJL(dragObj);
    }
	#endregion
	#region 根UI按钮事件
    public static void BackGameMainUI()
    {
        // Deferred to the end of the frame. It then closes every panel, re-enables the NGUI camera
        // that `StartChangeScene` turns off, and shows the enter-game panel.
        uiInterface.StartCoroutine(BackGameDelay());
    }
    static IEnumerator BackGameDelay()
    {
        yield return new WaitForEndOfFrame();
        uiInterface.CloseWindows();
        CloseUIBGBox();
        mainWindow.Close();
        getNGUICamera.enabled = true;
        uiInterface.enterGameUI.Open();
    }
    public void OnBackGameMain()
    {
        BackGameMainUI();
    }
    public void OpenNeiGongWindow()
    {
        if (!GetGameState(0))
        {
            return;
        }
        SetGameState(0);
        CloseWindows();
        MiniMapManage.SetMimiMapVisible(true);
        mainWindow.Close();
    }
    public void CloseNeiGongWindow()
    {
        SetGameState(GameState.RUNNING);
        MiniMapManage.SetMimiMapVisible(false);
        mainWindow.Open();
    }
    public void OpenMiniMap()
    {
        mainWindow.Close();
        MiniMapManage.SetMimiMapVisible(true);
        mimiMap.SetShowFullMap();
        OpenUIBGBox(true);
    }
    public void CloseMiniMap(GameObject go)
    {
        // Only a sender named "OpenCurrMap" keeps part of the map open; any other sender closes it
        // completely.
        bool isCloseAll = go.name != "OpenCurrMap";
        mimiMap.CloseFullMap(isCloseAll);
    }
    public void OpenBagWindow()
    {
        if(!GetGameState(0))
        {
            return;
        }
		// Set before `CloseWindows`. The matching `Close*` method clears it only when given a
		// sender, or when `KeyDownOpenWindow` closes the panel.
		UIBGWindow.isNotCloseBG = true;
        CloseWindows();
        SetGameState(0);   
        bagWindow.Open();
        MiniMapManage.SetMimiMapVisible(true);
        // The bag keeps the main window partly visible, with the item bar moved to its "bag"
        // position. `CloseWindows` moves it back to "main".
        mainWindow.ChooseCloseWindow();
		mainWindow.SetDJLPosition("bag");
    }
    public void CloseBagWindow(GameObject go = null)
    {		        
        SetGameState(GameState.RUNNING);
		if(go!=null)
		{
			UIBGWindow.isNotCloseBG = false;
		}
        mainWindow.ChooseOpenWindow();
        bagWindow.Close();
        MiniMapManage.SetMimiMapVisible(false);
        mainWindow.SetDJLPosition("main");
    }
    public void OpenTaskWindow()
    {
        if (!GetGameState(0))
        {
            return;
        }
		UIBGWindow.isNotCloseBG = true;
        CloseWindows();
        SetGameState(0);
        taskWindow.Open();
        MiniMapManage.SetMimiMapVisible(true);
        mainWindow.Close();
    }
    public void CloseTaskWindow(GameObject go = null)
    {
        SetGameState(GameState.RUNNING);
		if(go!=null)
		{
			UIBGWindow.isNotCloseBG = false;
		}
        taskWindow.Close();
        MiniMapManage.SetMimiMapVisible(false);
        mainWindow.Open();
    }//-----------------弹出菜单面板开始
    public void OpenSystemMenuWindow()
    {
    }
    public void OpenSystemSetWindow()
    {        
        // In the menu scenes the state check is skipped: settings open with the left button
        // selected and the title hidden.
        if (Application.loadedLevelName == "MainMenu" || Application.loadedLevelName == "GameStart")
        {
            CloseWindows();
            SetBtnState(systemSetWindow.gameObject);
            systemSetWindow.Open();
            mainWindow.Close();            
            systemSetWindow.SetTitleVisible(false);
            return;
        }
        // In game, settings are refused in blocked states or when already open.
        if (!GetGameState(0) || systemSetWindow.gameObject.activeSelf)
        {
            return;
        }
        SetGameState(0);
        CloseWindows();
        systemSetWindow.Open();
        SetBtnState(systemSetWindow.gameObject);
        MiniMapManage.SetMimiMapVisible(true);
        mainWindow.Close();
    }
    public void CloseSystemSetWindow(GameObject go = null)
    {
        // A dead actor returns to the death window instead of the main window.
        Actor curPeson = Main.actorMgr.GetCurControlActor();
        if (curPeson != null && curPeson.stateCtrl.IsDead())
        {
            CloseWindows();
            HeroDeadOpenWindow(true);
            return;
        }
        SetGameState(GameState.RUNNING);
		if(go!=null)
		{
			UIBGWindow.isNotCloseBG = false;
		}
        CloseWindows();
        // In the menu scenes, closing settings returns to the enter-game panel rather than the
        // game's main window.
        if (Application.loadedLevelName == "MainMenu" || Application.loadedLevelName == "GameStart")
        {
            mainWindow.Close();
            CloseUIBGBox();
            EnterGameCloseJiHuo();
            enterGameUI.Open();
            return;
        }
        MiniMapManage.SetMimiMapVisible(false);
        mainWindow.Open();
    }
    public void OpenSaveWindow()
    {
        // These scenes always refuse saving with a red prompt, before `archiveMgr` is asked
        // whether saving is allowed.
        if (Application.loadedLevelName == "TianRenJiaoDiGong" || Application.loadedLevelName == "TianRenJiaoZongTan_FB" || Application.loadedLevelName == "TianRenJiaoHouYuan_FB"
            || Application.loadedLevelName == "WuXianChi")
        {
            ShowPromptText(Localization.Localize("SystemButtonStateSet-ScreenNotSaveGame"), (int)ColorStyle.Red);
            return;
        }
        if (!Main.archiveMgr.saveAllowed())
        {
            ShowPromptText(Localization.Localize("SystemButtonStateSet-prompt"), (int)ColorStyle.Red);
            return;
        }    
        // The save panel also refuses to open twice.
        if (!GetGameState(0) || saveWindow.gameObject.activeSelf)
        {
            return;
        }
		UIBGWindow.isNotCloseBG = true;
        CloseWindows();
        SetGameState(0);
        saveWindow.Open();
        MiniMapManage.SetMimiMapVisible(true);
        mainWindow.Close();
    }
    public void CloseSaveWindow(GameObject go = null)
    {
        SetGameState(GameState.RUNNING);
		if(go!=null)
		{
			UIBGWindow.isNotCloseBG = false;
		}
        saveWindow.Close();
        MiniMapManage.SetMimiMapVisible(false);
        mainWindow.Open();
    }
    public void OpenReadWindow()
    {
        // In the menu scenes, loading goes through `OpenReadGame`, which may require a login
        // first.
        if (Main.sceneMgr.GetCurrSceneName() == "GameStart" || Main.sceneMgr.GetCurrSceneName() == "MainMenu")
        {
            CloseWindows();
            OpenReadGame();
            mainWindow.Close();
            return;
        }
        if (!GetGameState(0) || readWindow.gameObject.activeSelf)
        {
            return;
        }
        SetGameState(0);
        CloseWindows();
        readWindow.Open();
        MiniMapManage.SetMimiMapVisible(true);
        mainWindow.Close();
    }
    public void OpenReadGame()
    {        
        // A logged-in player fetches bonus items and gets the read panel without its title.
        // Otherwise the login window opens and the enter-game panel is hidden.
        if (Main.netMgr.loginFlag)
        {
            Main.netMgr.GetUserBonusItems();
            SetGameState(0);
            enterGameUI.Close();
            readWindow.Open();
            OpenUIBGBox(true);
            readWindow.SetTitleVisible(false);
        }
        else
        {
            OpenDengLuNetWindow();
            if (enterGameUI.gameObject.activeSelf)
            {
                enterGameUI.Close();
            }
        }
    }
    public static void OpenEnterGame()
    {
        CloseDengLuNetWindow();
        CloseUIBGBox();
        uiInterface.enterGameUI.Open();
    }
    public void RoleDeadOpenReadGame()
    {
        // Opens the read panel in its death mode and hides the death window, the main window and
        // the background.
        readWindow.OpenDeadWnd(true);
        mainWindow.Close();
        deadWnd.Close();
        MiniMapManage.SetMimiMapVisible(true);
        CloseUIBGBox();
    }
    public void CloseRoleDeadWindow()
    {
        deadWnd.Close();
    }
    public void OpenGameSet()
    {
        enterGameUI.Close();
        systemSetWindow.Open();
        systemSetWindow.SetTitleVisible(false);
        OpenUIBGBox();
    }
    public void CloseReadWindow()
    {
        SetGameState(GameState.RUNNING);        
        CloseWindows();
        // With `isOneUI` set, closing returns to the enter-game panel. Otherwise it reopens the
        // death window for a dead major actor, or the main window.
        if (isOneUI)
        {
            CloseUIBGBox();
            mainWindow.Close();
            enterGameUI.Open();
        }
        else
        {
            if (Main.actorMgr.IsMajorDead())
            {
                HeroDeadOpenWindow();
            }
            else
            {
                mainWindow.Open();
            }
        }
    }
    public void OpenWorldMap()
    {
        if (!GetGameState(0))
        {
            return;
        }
		 UIBGWindow.isNotCloseBG = true;
        SetGameState(0);
        CloseWindows();
        MiniMapManage.SetMimiMapVisible(true);
        //是区域地图打开区域地图
        if (mimiMap.GetMiniMapObject())
        {
            MiniMapManage.SetMimiMapVisible(true);
            worldMap.OpenAreaMap(null);
        }
        else
        {
            worldMap.OpenWorldMap();
        }
        mainWindow.Close();
        mimiMap.SetBtnControlMiniMap(false);
    }
    public void CloseWorldMap(GameObject go = null)
    {
		if(go!=null)
		{
			UIBGWindow.isNotCloseBG = false;
		}
        SetGameState(GameState.RUNNING);
        // Besides exiting the map, this restores the full minimap, its button and its state to
        // normal.
        worldMap.ExitMap();        
        MiniMapManage.SetMimiMapVisible(false);
        mainWindow.Open();
        mimiMap.CloseFullMap(false);
        mimiMap.SetBtnControlMiniMap(true);
        mimiMap.SetMiniMapStates(true);
    }
    public void OpenWuGongWindow()
    {
        if (!GetGameState(0))
        {
            return;
        }
		UIBGWindow.isNotCloseBG = true;
        CloseWindows();
        SetGameState(0);
        wuGongWindow.Open();
        MiniMapManage.SetMimiMapVisible(true);
        // Like the bag, the wugong panel keeps the main window partly visible, with the item bar
        // in its "wugong" position.
        mainWindow.ChooseCloseWindow();
		mainWindow.SetDJLPosition("wugong");
    }
    public void CloseWuGongWindow(GameObject go = null)
    {
        SetGameState(GameState.RUNNING);
		if(go!=null)
		{
			UIBGWindow.isNotCloseBG = false;
		}
        wuGongWindow.Close();
        MiniMapManage.SetMimiMapVisible(false);
        mainWindow.ChooseOpenWindow();
        mainWindow.SetDJLPosition("main");
    }
    void SetBtnState(GameObject go)
    {
        // Caches the panel's left button grid so `CloseWindows` can clear it later. Then it
        // selects the button that matches the panel: settings LeftButton3, save LeftButton1, read
        // LeftButton2.
        systemObj = go.transform.FindChild("Left/LeftButtonGrid").GetComponent<SystemButtonStateSet>();
        switch (go.name)
        {
            case "SystemSetPanel":
                systemObj.OnClickSelectedSystem(systemObj.transform.FindChild("LeftButton3").gameObject);
                break;
            case "SavePanel":
                systemObj.OnClickSelectedSystem(systemObj.transform.FindChild("LeftButton1").gameObject);
                break;
            case "ReadPanel":
                systemObj.OnClickSelectedSystem(systemObj.transform.FindChild("LeftButton2").gameObject);
                break;
        }
    }
    /// <summary>
    /// Closes every managed panel, including the enter-game panel. With `isTask` true, the talk
    /// window is left open.
    /// </summary>
    public void CloseWindows(bool isTask = false)
    {
        CloseAllTipsUI();
        mainWindow.ChooseOpenWindow();
        if (!isTask)
        {
            talkWindow.Close();
        }
        attrWindow.Close();
        systemTitleWnd.Close();
        jihuoWnd.Close();
        bagWindow.Close();
        taskWindow.Close();
        systemSetWindow.Close();
        saveWindow.Close();
        readWindow.Close();
        zhizuoWnd.Close();
        worldMap.ExitMap();
        wuGongWindow.Close();
        // `systemObj` is only set once `SetBtnState` has run.
        if (systemObj != null)
        {
            systemObj.ClearData();
        }
        shopUI.Close();
        MiniMapManage.SetMimiMapVisible(false);
        enterGameUI.Close();
        cheatWindow.Close();
        netShop.Close();
        chatUI.SetTextSelected(false);
        // If the full minimap is open, this also calls `CloseWorldMap`. That switches the game
        // state to RUNNING and reopens the main window, the only state change `CloseWindows`
        // makes.
        if (mimiMap.IsFullMiniMap())
        {
            CloseWorldMap();
            mimiMap.CloseFullMap(false);
            mimiMap.SetMiniMapStates(mimiMap.SaveChangeMapState);
            mimiMap.SetBtnControlMiniMap(true);
        }
		mainWindow.SetDJLPosition("main");
    }
    public static void CloseUIWindow()
    {
        // Used around scene changes: sets the change-scene background, clears health bars and task
        // markers, then hides all UI including the main window.
        Main.uiMgr.SetChangeSceneBGSize("SetBG");
        uiInterface.xuetiaoManage.ClearAllXueTiao();
        uiInterface.mimiMap.ClearTaskPrompt();
        uiInterface.CloseWindows();
        mainWindow.Close();
    }
    public static void StartChangeScene()
    {
        // The NGUI camera stays off until `SetMainWindow` or `BackGameDelay` enables it again.
        getNGUICamera.enabled = false;
		uiInterface.xuetiaoManage.ClearAllXueTiao();
        MakeNumEffect.ClearAllClonNum();
    }
    public static void SetMainWindow(bool bDisplay)
    {
		if(uiInterface.isGameOver)
		{
			return;
		}
        MiniMapManage.SetMimiMapVisible(false);
        getNGUICamera.enabled = true;
        bgWindow.Close();
        mainWindow.gameObject.SetActive(bDisplay);
        // While Talking, the minimap and main window are hidden at the end of the frame. Otherwise
        // the game returns to RUNNING right away.
        if (Main.stateMgr.getCurrState() ==
                GameStateManager.GameState.Talking)
        {
            uiInterface.StartCoroutine(SetMimiMapHide());
            uiInterface.xuetiaoManage.ClearAllXueTiao();
        }        
        else
        {
            uiInterface.SetGameState(GameState.RUNNING);
        }
    }
	/// <summary>
	/// 设置小地图隐藏 延迟
	/// </summary>
    static IEnumerator SetMimiMapHide()
    {
        yield return new WaitForEndOfFrame();
        // Checked again after the frame: still Talking hides the main UI; otherwise every panel
        // closes and the main window and minimap are shown.
        if (Main.stateMgr.getCurrState() ==
                GameStateManager.GameState.Talking)
        {
            mainWindow.gameObject.SetActive(false);
            uiInterface.mimiMap.SetMiniMapStates(false);
        }
        else
        {
            uiInterface.CloseWindows();
            mainWindow.gameObject.SetActive(true);
            uiInterface.mimiMap.SetMiniMapStates(true);
        }
    }
	/// <summary>
	/// 打开小地图
	/// </summary>
	public void ShowMiniMap()
	{
		if(isGameOver)
		{
			return;
		}
		mimiMap.SetMiniMapStates(true);
	}
	#endregion
	#region 更新场景中界面角色的头顶状态
    public static void UpdataPlayMsg(UIUpdateDataType eType, int i_nData)
    {
        if (uiInterface.isGameOver)
        {
            return;
        }
        // An open attribute panel is refreshed on every update, whatever the data type.
        if (uiInterface.attrWindow.gameObject.activeSelf)
        {
            uiInterface.attrWindow.Display(true);
        }

        // Team-flag updates only refresh the minimap's person markers.
        if (eType == UIUpdateDataType.TeamFlag)
        {
            uiInterface.mimiMap.AddSceneAllPerson(null);
        }
        else
        {
            // In the UI state, the main window is refreshed only when the wugong or bag panel is
            // open, since those keep part of it visible.
            if (Main.stateMgr.getCurrState() == 
                GameStateManager.GameState.UI && 
                !uiInterface.wuGongWindow.gameObject.activeSelf && 
                !uiInterface.bagWindow.gameObject.activeSelf)
            {
                return;
            }
            mainWindow.Display(eType, i_nData);
        }
    }
    public static void UpdateXT()
    {
        uiInterface.xuetiaoManage.SetRoleXueTiaoStatus();
    }
    public static void HideRoleNameHP(GameObject obj)
    {
        uiInterface.xuetiaoManage.ClearOneXueTiao(obj);
    }
    public static void FlushMiniMapPersonState()
    {
        // Rebuilds the minimap markers from every actor's status, then refreshes the health bars.
        uiInterface.mimiMap.AddSceneAllPerson(Main.actorMgr.GetAllActorStatus());
        uiInterface.xuetiaoManage.SetRoleXueTiaoStatus();
    }
    public static void DeleteMiniMapOnePrompt(GameObject obj)
    {
        uiInterface.mimiMap.ClearOnePointPrompt(obj);
    }
	#endregion
	#region 对话系统调用
    /// <summary>
    /// 刷新对话内容
    /// </summary>
    public static void UpdateTalkMsg(string npcID, List<OneDuihua> talklist,
      bool showUI, string npcname)
    {
        // Talk content is loaded before the window opens, so it opens with the new lines.
        talkWindow.GetShowTlakMSG(showUI, talklist, npcID, npcname);
        talkWindow.Open();
    }
    public static void ShowXiHuTalkMsg(string msg, string name, float showTime)
    {
		CloseAllTipsUI();
        talkWindow.OpenSetTalkMessage(name, msg, showTime);
    }
    public static void CreateLabelObject(string ShowMsg, string npcid, string name)
    {
        CloseAllTipsUI();
        talkWindow.Open();
        talkWindow.CreateLabelObject(ShowMsg, npcid, name);
    }

	#endregion
	#region 保存游戏界面系统
    /// <summary>
    /// 刷新存盘窗口中的信息
    /// </summary>
    public static void FlushSaveGameData(int index, ArchiveShowData oneSave)
    {
        // Writes one save slot's summary into the save panel at `index`.
        saveWindow.FlushSavaGame(index, oneSave);

    }
    public void CloseSaveGameWnd()
    {
        CloseWindows();
        uiInterface.SetGameState(GameState.RUNNING);
    }
	#endregion
	#region 飘字特效
    public static void StartNumberEffect(GameObject obj, int num, SceneEffectType effectType 
        = SceneEffectType.AddExp,bool NPC = false)
    {
        // Floating numbers default to the experience style, with `NPC` false.
        MakeNumEffect.MakeClonNum(obj, effectType, num, NPC);
    }
    public static void FightShowMiss(GameObject obj)
    {
    }
	#endregion
	#region 商店系统
    public static void OpenShopWindow(int i_nNpcID)
    {
        // The NPC ID is stored even when the state check then refuses, so the next `OpenShopWnd`
        // uses this ID. The shop only opens in the Normal state, where `GetGameState(2)` is true.
        saveNPCID = i_nNpcID;
        if (!uiInterface.GetGameState(2))
        {
            return;
        }
        uiInterface.SetGameState(2);
        uiInterface.StartCoroutine(DelayOpenNpcTlakWnd());
    }
    static IEnumerator DelayOpenNpcTlakWnd()
    {
        yield return new WaitForEndOfFrame();
        // ID 1 opens the net-shop variant of the NPC talk window; every other ID opens the
        // ordinary shop.
        if (saveNPCID == 1)
        {
            uiInterface.talkShopWnd.OpenNetShop(saveNPCID);
        }
        else
        {
            uiInterface.talkShopWnd.OpenShop(saveNPCID);
        }
    }
    public static void OpenShopWnd()
    {
        if (!uiInterface.GetGameState(0))
        {
            return;
        }
        uiInterface.SetGameState(0);
        // Opens the shop for the last ID stored by `OpenShopWindow`, 0 if none has been stored.
        uiInterface.shopUI.Open(saveNPCID);
        MiniMapManage.SetMimiMapVisible(true);
        mainWindow.Close();
    }
    public void CloseShopWindow()
    {		
		SetGameState(GameState.RUNNING);
        shopUI.Close();
		MiniMapManage.SetMimiMapVisible(false);
        mainWindow.Open();
		CloseUIBGBox();
    }

	#endregion
	#region 角色信息面板
    /// <summary>
    /// 打开角色属性
    /// </summary>
    public void OpenAttributeWindow()
    {
        Actor curPeson = Main.actorMgr.GetCurControlActor();
        // A dead controlled actor cannot open the attribute panel.
        if (curPeson != null && curPeson.stateCtrl.IsDead())
        {
            return;
        }        
        if (!GetGameState(0))
        {
            return;
        }
        UIBGWindow.isNotCloseBG = true;
        CloseWindows();
        SetGameState(0);
        attrWindow.Open();
        MiniMapManage.SetMimiMapVisible(true);
        mainWindow.Close();
    }
    public void CloseAttributeWindow(GameObject go = null)
    {
        SetGameState(GameState.RUNNING);
		if(go!=null)
		{
			UIBGWindow.isNotCloseBG = false;
		}
        mainWindow.Open();
        attrWindow.Close();
        MiniMapManage.SetMimiMapVisible(false);
        // Tips shown over the attribute panel are hidden, so none stay on screen after it closes.
        CloseAllTipsUI();
    }
    /// <summary>
    /// 关闭所有的 ui提示层
    /// </summary>
    public static void CloseAllTipsUI()
    {
		// Each tip manager is told to hide by passing false with empty arguments.
		NeiGongTipManage.OnHoverShowTip(false, null);
		BagItemTipManage.OnHoverItem(false, null, null, 0, 0, 0,false);
		BuffTipManage.OnHoverShowTip(false, null );
		WuGongTipManage.OnHoverShowTip( false, null );
    }
    public static bool isOpenAttributeWindow()
    {
        // True while the attribute panel's object is active.
        return uiInterface.attrWindow.gameObject.activeSelf;
    }
	#endregion
}
