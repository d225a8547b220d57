/*
 * Holds every game manager in static fields, so the rest of the code reaches them as Main.xxx.
 * Managers created with new exist once the class initializes. The rest are taken from components
 * on this GameObject or found by scene object name in Awake and LateAwake, and stay null until
 * those run. Awake keeps the object across scene loads and prepares settings, prompts, assets,
 * audio and UI text. LateAwake then initializes UI, data, camera, scenes, network and actors in a
 * fixed order and starts data loading. DeepClone copies an object graph by binary serialization.
 */
using UnityEngine;

using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


public  class Main : MonoBehaviour {

    public static IniHelper iniHelper;

    public static ArchiveManager archiveMgr = new ArchiveManager();

    public static LanguageManager languageMgr = new LanguageManager();

    public static GameSettingManager settingMgr = new GameSettingManager();

    public static GameUIManager uiMgr = new GameUIManager();

    public static CameraMgr cameraMgr ;

    public static GameDatasManager dataMgr ;

    public static ActorManager actorMgr = new ActorManager();

    public static DropItemManager dropItemMgr = new DropItemManager();

    public static GameSceneManager sceneMgr;

    public static TalkManager talkMgr = new TalkManager();

    public static ItemManager itemMgr = new ItemManager();

    public static TaskManager taskMgr = new TaskManager();

    public static ShopManager shopMgr = new ShopManager();

    public static SceneOpenStateManager SceneOpenMgr = new SceneOpenStateManager();

    public static GameAudioManager audioMgr ;

    public static GameBlurManager blurManager = new GameBlurManager();

    public static MouseCursors MouseSet = new MouseCursors();

    public static AssetManager assetMgr ;

    public static SceneObjGenerater ObjGenerater ;

    public static CheckTaskQujianId checkTaskQJ = new CheckTaskQujianId();

    public static GameStateManager stateMgr ;
    
    public static JXNetManager netMgr ;
    
    public static XinShouPromptWindow  xinshouMgr ;
	
	public static Chat chat = new Chat();

    public static bool bUpdateUI = false;
    public static bool bUpdateMiniMap = false;
    
    public static FishManager fishMgr = new FishManager();

    public static LevelManager leveMgr = new LevelManager();

    public static TreasureBoxManager treasureBoxManager= new TreasureBoxManager();
    
    public static GameObject GameMainCamera;

    void Awake()
    {
        PlayerPrefs.SetString("RunEnv","Asset");
        // DontDestroyOnLoad keeps these components, and so the static fields pointing at them,
        // valid after scene changes.
        DontDestroyOnLoad(this.gameObject);
    	iniHelper =new IniHelper( Application.dataPath+"/setting.ini");
        stateMgr = this.gameObject.GetComponent<GameStateManager>();
    	GameMainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    	GameMainCamera.GetComponent<Camera>().backgroundColor = new Color(0, 0, 0, 5);
		xinshouMgr = GameObject.Find("XinShouPromptWnd").GetComponent<XinShouPromptWindow>();

        // xinshouMgr, assetMgr and audioMgr are used right after they are found, so each lookup
        // must come before its Init or Reset.
        xinshouMgr.Init();
      
		assetMgr = this.gameObject.GetComponent<AssetManager>();

		AssetManager.Init();

		//先加载音频 再加载ui
		audioMgr = GameObject.Find("AudioMgrObj").GetComponent<GameAudioManager>();
		

        audioMgr.Reset();
		
		//加载编码集与文本
		assetMgr.LoadUITxt () ;
     
    }

    /// <summary>
    /// 在Awake之后执行的初始化，各管理器在这里获取组件并按顺序初始化
    /// </summary>
    public void LateAwake()
    {
        // Relies on Awake having already set assetMgr; uiMgr.Init runs before dataMgr and
        // cameraMgr are fetched.
        uiMgr.Init();


		dataMgr = this.gameObject.GetComponent<GameDatasManager>();

        cameraMgr = this.gameObject.GetComponent<CameraMgr>();

        assetMgr.LoadGlobalRes();

		languageMgr.TaskLoadToPack();

        ObjGenerater = this.gameObject.GetComponent<SceneObjGenerater>();

		ObjGenerater.Init();

        sceneMgr = this.gameObject.GetComponent<GameSceneManager>();

		sceneMgr.Init();

		StoryResManager.Init () ;

        settingMgr.Init();
        FightUIInterface.SetGameFenBianLv();

        netMgr = this.gameObject.GetComponent<JXNetManager>();

        netMgr.Init();

		treasureBoxManager.Init();

        sceneMgr.Clear();
    
   
        actorMgr.Init();      
        
        // Loading runs as a coroutine on this component, so LateAwake returns before loading
        // finishes.
        StartCoroutine(dataMgr.StartLoadDatas());
    }


	// Update is called once per frame
	void Update () 
	{
	}

	//<summary>
	// debug用的
	// </summary>
	// <param name="strLog">String log.</param>
	// <param name="i_actor">If set to <c>true</c> i_actor.</param>
	public static void Log( string strLog, Actor i_actor=null )
	{
	}


   /// <summary>
   /// Serializes into memory and reads back a new graph; BinaryFormatter throws if any object in
   /// the graph is not marked serializable.
   /// </summary>
   public  static object DeepClone(object cpObj) {
   	
        MemoryStream memoryStream = new MemoryStream();
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        binaryFormatter.Serialize(memoryStream, cpObj);
        // The stream must be rewound to the start before Deserialize can read what was just
        // written.
        memoryStream.Seek(0, SeekOrigin.Begin);
        object tmpObject = binaryFormatter.Deserialize(memoryStream);
        memoryStream.Close();
        return tmpObject;
          
}
  
}
