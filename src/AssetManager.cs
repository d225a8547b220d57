/*
 * Loads asset bundles from the StreamingAssets folder with WWW coroutines and caches them by name
 * in four static Hashtables: scenes, global assets preloaded once, normal assets, and Anim/Talk
 * assets kept apart so they can be freed in batches. Init must run first, because it creates the
 * pools and the base URL. Scene and normal queries answer at once, returning the loaded object or
 * false/null and starting a download on a miss. Each download writes a null placeholder key before
 * yielding, so a repeat query during the download starts no second fetch, then stores the result
 * and raises an event so callers can query again. The unload methods release bundles and drop
 * their keys so later queries load them anew.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Downloads run as coroutines on this component, so its GameObject has to stay active while any of
/// them is in flight.
/// </summary>
public class AssetManager : MonoBehaviour {
	
	public static string AssetBaseUrl;

	/// <summary>
	/// Maps a name to ABdata, or to null while its download runs; filled by LoadAssetPack for every
	/// type except Anim and Talk.
	/// </summary>
	private static Hashtable normalPool;
	/// <summary>
	/// Filled only by LoadGlobalAsset from the GlobalBundleMgr lists; no unload method in this
	/// class touches it.
	/// </summary>
	private static Hashtable constPool;
	/// <summary>
	/// Maps a scene name straight to its AssetBundle, not to ABdata; a null value marks a download
	/// in progress.
	/// </summary>
	private static Hashtable scenePool;
	/// <summary>
	/// Holds Anim and Talk bundles, which ClearDynamicAsset frees by name list.
	/// </summary>
	private static Hashtable dynamicPool;
	
	/// <summary>
	/// Per-scene role lists; PreUnloadCharacter and EnterScene keep the characters listed for the
	/// current scene.
	/// </summary>
	public SceneRoleOptData sceneOpt;
	private GameObject headUI;		//用于加载汉化文本时，临时关闭UI的物体
	private GameObject loadObj;		//用于加载汉化文本时，临时关闭loading界面的物体
	
	public delegate void SceneDelegate();
	public event SceneDelegate SceneLoadFinish;
	public delegate void AssetDelegate(string name, ABdataType type); 
	/// <summary>
	/// Raised after each LoadAssetPack download, also when the bundle failed and was stored as
	/// null.
	/// </summary>
	public event AssetDelegate AssetLoadFinish;
	public delegate void SceneConfigDelegate(string name, ScenePackData data);
	public event SceneConfigDelegate SceneConfigFinish;
	
	/// <summary>
	/// Must run before any other member, as every pool is null until then. Calling it again swaps
	/// in empty pools; bundles held by the old ones are not unloaded here.
	/// </summary>
	public static void Init() {
		constPool = new Hashtable();
		normalPool = new Hashtable();
		scenePool = new Hashtable();
		dynamicPool = new Hashtable();
		
		AssetBaseUrl = "file://" + Application.dataPath + "/StreamingAssets/";
	}

	#region 场景加载，场景配置

	//mono调用加载方法
	public bool querySceneAsset(string name) {

		if(name == string.Empty){
			return false;
		}
		
		// True only once the bundle is stored; a key holding null means the download is still
		// running.
		if(scenePool.Contains(name) && scenePool[name] != null){
			return true;
		}
		
		// Only a name without a key (never loaded, failed or unloaded) starts a LoadSceneAsset
		// coroutine.
		if(!(scenePool.ContainsKey(name))) {
			StartCoroutine(LoadSceneAsset(name));
		}
		// False both on the first request and during the download; the caller asks again, for
		// example after SceneLoadFinish.
		return false;
	}
	
	private IEnumerator LoadSceneAsset(string name) {
		Caching.CleanCache();
		
		// The placeholder is written before the yield, so querySceneAsset sees the key during the
		// download and starts no second coroutine.
		scenePool[name] = null;
		string url = AssetBaseUrl + "Scenes/" + name + ".ABdata";
		WWW scene = new WWW(url);
		yield return scene;
		scenePool[name] = scene.assetBundle;
		// A failed load leaves no key, so the next query tries again.
		if(scene.assetBundle == null)
			scenePool.Remove(name);
		// Raised on success and failure alike; a listener calls querySceneAsset again to learn
		// which.
		SceneLoadFinish();
	}
	
	public void GetSceneConfigAsset(string name) {
		StartCoroutine(LoadSceneConfig(name));
	}
	/// <summary>
	/// Nothing is pooled here: each call downloads the config bundle again and reads its main asset
	/// as ScenePackData, which is null if the asset has another type.
	/// </summary>
	private IEnumerator LoadSceneConfig(string name) {
		Debug.Log("LoadSceneConfig:" + name);
		WWW config = new WWW(AssetBaseUrl + "SceneConfig/" + name + "Config.ABdata");
		yield return config;
		ScenePackData data = config.assetBundle.mainAsset as ScenePackData;
		// Unload(false) frees the config bundle, so the scene's next visit can load it again; the
		// ScenePackData taken from it is what gets passed on.
		config.assetBundle.Unload(false);
		config.Dispose();
		config = null;
		
		SceneConfigFinish(name, data);
	}

	#endregion
	
	#region 全局资源加载 constPool

	/// <summary>
	/// Starts one coroutine per name in the four GlobalBundleMgr arrays, all running at once, each
	/// list from its own folder; A001BodyTexture is read from Character/ and stored as RoleTexture.
	/// Completion raises no event; queryConstAsset returns null until a given name is in.
	/// </summary>
	public void LoadGlobalRes() { //loal global assets
		for (int i = 0; i < GlobalBundleMgr.GlobalEffect.Length; i++) {
			string fileName = GlobalBundleMgr.GlobalEffect [i];
			string URL = AssetBaseUrl + "Effects/" + fileName + ".ABdata";
			StartCoroutine (LoadGlobalAsset (fileName, URL, ABdataType.Effect));		
		}
		
		for (int i = 0; i < GlobalBundleMgr.GlobalSound.Length; i++) {
			string fileName = GlobalBundleMgr.GlobalSound [i];
			string URL = AssetBaseUrl + "Sound/" + fileName + ".ABdata";
			StartCoroutine (LoadGlobalAsset (fileName, URL, ABdataType.Sound));		
		}
		
		for (int i = 0; i < GlobalBundleMgr.GlobalWeapon.Length; i++) {
			string fileName = GlobalBundleMgr.GlobalWeapon [i];
			string URL = AssetBaseUrl + "Weapon/" + fileName + ".ABdata";
			StartCoroutine (LoadGlobalAsset (fileName, URL, ABdataType.Weapon));
		}
		
		for (int i = 0; i < GlobalBundleMgr.A001BodyTexture.Length; i++) {
			string fileName = GlobalBundleMgr.A001BodyTexture[i];
			string URL = AssetBaseUrl + "Character/" + fileName + ".ABdata"; 
			StartCoroutine (LoadGlobalAsset (fileName, URL, ABdataType.RoleTexture));		
		}		
	}

	/// <summary>
	/// A name already keyed is skipped, so a duplicate in the arrays loads once. An ABdata is
	/// stored even when the download failed, with a null bundle.
	/// </summary>
	private IEnumerator LoadGlobalAsset(string name, string location, ABdataType type) {
		if(!(constPool.ContainsKey(name))) {
			constPool[name] = null;
			WWW asset = new WWW(location);
			yield return asset;
			ABdata data = new ABdata();
			data.name = name;
			data.type = type;
			data.bundle = asset.assetBundle;
			constPool[name] = data;
			asset.Dispose();
			asset = null;
		}
	}
	
	//对外
	public UnityEngine.Object queryConstAsset(string name, ABdataType type) {
		
		if(name == string.Empty){
			return null;
		}
		
		// A name present in constPool but still pending maps to null, and a failed load has a null
		// bundle: both answer null, as an asset not loaded yet.
		if(constPool.Contains(name)) {
			ABdata data = (ABdata)constPool[name];
			if(data == null || data.bundle == null)		return null;
			return data.bundle.mainAsset;
		} else {
			// Effect and Sound names not preloaded fall back to normalPool, where queryNormalAsset
			// puts them; this path never starts a download.
			if(type == ABdataType.Effect || type == ABdataType.Sound) {
				ABdata data = (ABdata)normalPool[name];
				if(data == null)		return null;
				return data.bundle.mainAsset;
			}
			return null;
		}
	}	
	#endregion	

	#region 普遍资源加载 normalPool

	//对外，MonoBehaviour.Awake调用
	public UnityEngine.Object queryNormalAsset(string name, ABdataType type) {
		
		if(name == string.Empty){
			return null;
		}
		
		// Anim and Talk use dynamicPool, the rest normalPool; LoadAssetPack makes the same choice,
		// so the query and the save hit the same table.
		Hashtable poolForQuery = new Hashtable();
		if (type == ABdataType.Anim || type == ABdataType.Talk) {
			poolForQuery = dynamicPool;
		} else {
			poolForQuery = normalPool;
		}		
		
		// A pending entry holds null and falls to the else branch; the LoadAssetPack started there
		// returns at once because the key already exists.
		if(poolForQuery.Contains(name) && poolForQuery[name] != null) {
			ABdata data = (ABdata)poolForQuery[name];
			// A null bundle marks a failed download. Its key stays, so the name answers null
			// without a new attempt until an unload method removes it.
			if(data.bundle == null)
				return null;
			return data.bundle.mainAsset;
		} else {
			string URL = string.Empty;
			// For example, Anim with name x gives AssetBaseUrl + "Animations/x.ABdata". MiniMap
			// reads from the same SceneObj folder as SceneModel.
			switch(type) {
			case ABdataType.SceneModel : {
				URL = AssetBaseUrl + "SceneObj/" + name + ".ABdata";
				break;}
			case ABdataType.Character: {
				URL = AssetBaseUrl + "Character/" + name + ".ABdata";
				break;}
			case ABdataType.Anim: {
				URL = AssetBaseUrl + "Animations/" + name + ".ABdata";
				break;}
			case ABdataType.Talk: {
				URL = AssetBaseUrl + "Talk/" + name + ".ABdata";
				break;}
			case ABdataType.Effect: {
				URL = AssetBaseUrl + "Effects/" + name + ".ABdata";
				break;}
			case ABdataType.Sound: {
				URL = AssetBaseUrl + "Sound/" + name + ".ABdata";
				break;}
			case ABdataType.SceneCamera: {
				URL = AssetBaseUrl + "Cameras/" + name + ".ABdata";
				break;}
			case ABdataType.SceneLevel: {
				URL = AssetBaseUrl + "Level/" + name + ".ABdata";
				break;}
			case ABdataType.CgMovie: {
				URL = AssetBaseUrl + "Cg/" + name + ".ABdata";
				break;}
			case ABdataType.MiniMap: {
				URL = AssetBaseUrl + "SceneObj/" + name + ".ABdata";
				break;}
			}
			StartCoroutine(LoadAssetPack(name, URL, type));
			// Null on each miss; the object comes from a later call, for example once
			// AssetLoadFinish reports this name.
			return null;
		}
	}
	/// <summary>
	/// The pool entry is filled before AssetLoadFinish is raised, so a handler that queries at once
	/// finds the data.
	/// </summary>
	private IEnumerator LoadAssetPack(string name, string location, ABdataType type) {
		Hashtable poolForSave = new Hashtable();
		if (type == ABdataType.Anim || type == ABdataType.Talk) {
			poolForSave = dynamicPool;
		} else {
			poolForSave = normalPool;
		}	
		if(!(poolForSave.ContainsKey(name))) {
			poolForSave[name] = null;
			WWW asset = new WWW(location);
			yield return asset;
			ABdata data = new ABdata();
			data.name = name;
			data.type = type;
			data.bundle = asset.assetBundle;
			asset.Dispose();
			asset = null;
			poolForSave[name] = data;
			AssetLoadFinish(name, type);
		}
	}
	#endregion
	
	#region 资源卸载
	//全清。
	public void ClearAssetMemory() {
		Debug.Log("ClearAssetMemory");
		// Unload(true) also destroys objects already loaded from these bundles, unlike the
		// Unload(false) used by the character and scene paths below.
		foreach(DictionaryEntry item in normalPool) {	//公用资源内存释放
			ABdata data = (ABdata)item.Value;
			if(data != null) {
				AssetBundle bundle = data.bundle;
				if(bundle != null)
					bundle.Unload(true);
			}
		}
		// constPool and dynamicPool are left as they are.
		normalPool = new Hashtable();
		AssetBundle scenebundle = (AssetBundle)scenePool[Main.sceneMgr.currSceneName];
		if(scenebundle != null)
			scenebundle.Unload(true);
		// Drops the key, so querySceneAsset treats the scene as not loaded and will reload it.
		scenePool.Remove(Main.sceneMgr.currSceneName);
		
		// After the bundles go, these free assets and managed memory no longer referenced.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	} 
	
    public void PreUnloadCharacter(string rolename) {
	    //统计需要释放的物体
        string currSceneName = Main.sceneMgr.GetCurrSceneName();
        // If no SceneOptData matches the current scene, the list stays empty and only A001 to A005
        // are kept.
        List<string> roleInScene = new List<string>();
        for (int i = 0; i < sceneOpt.allSceneOptData.Count; i++) {
            SceneOptData temp = sceneOpt.allSceneOptData[i];
            if(temp.sceneName == currSceneName) {
                roleInScene = temp.roles;
                break;
            }
        }
       
	    ABdata abdata = (ABdata)normalPool[rolename];
	    if(abdata != null && abdata.type == ABdataType.Character) {
		    // unLoad set to true marks the character to keep. Example: with roles [B] for the
		    // scene, rolename C is removed and unloaded, while B and A003 stay pooled.
		    bool unLoad = false;
        	for(int i=0;i<roleInScene.Count;i++) {
                if( roleInScene[i] == abdata.name ||
                    abdata.name == "A001" || abdata.name == "A002" || abdata.name == "A003" ||
                    abdata.name == "A004" || abdata.name == "A005") {
                    unLoad = true;
                    break;
                }
            }
            if (!unLoad) {
            if (!(abdata.name == "A001" || abdata.name == "A002" || abdata.name == "A003" ||
                    abdata.name == "A004" || abdata.name == "A005")) {
                // Clears the pool slot and unloads with false, so instances already created keep
                // their assets. A later query finds no entry and loads the bundle again.
                normalPool.Remove(rolename);
                abdata.bundle.Unload(false);
            }
            }
	    }
    }

	//进入新场景前,卸载当前场景像里需要的buffer资源
    public void EnterScene() {
        //统计需要释放的物体
        string currSceneName = Main.sceneMgr.GetCurrSceneName();
        // Same lookup as in PreUnloadCharacter, and the same empty-list result when the scene has
        // no entry.
        List<string> roleInScene = new List<string>();
        for (int i = 0; i < sceneOpt.allSceneOptData.Count; i++) {
            SceneOptData temp = sceneOpt.allSceneOptData[i];
            if(temp.sceneName == currSceneName) {
                roleInScene = temp.roles;
                break;
            }
        }
       	
        // Same keep rule as PreUnloadCharacter. An unloaded character leaves normalPool, so a later
        // query loads it again; the names are collected first, as the loop walks normalPool.
        List<string> unloaded = new List<string>();
        foreach(DictionaryEntry item in normalPool) {
		    ABdata abdata = (ABdata)item.Value;
		    if(abdata != null && abdata.type == ABdataType.Character) {
				bool unLoad = false;
            	for(int i=0;i<roleInScene.Count;i++) {
                    if( roleInScene[i] == abdata.name ||
                        abdata.name == "A001" || abdata.name == "A002" || abdata.name == "A003" ||
                        abdata.name == "A004" || abdata.name == "A005") {
                        unLoad = true;
                        break;
                    }
                }
                if (!unLoad) {
                if (!(abdata.name == "A001" || abdata.name == "A002" || abdata.name == "A003" ||
                    abdata.name == "A004" || abdata.name == "A005")) {
                    AssetBundle bundle = abdata.bundle;
                    if (bundle != null)
                        bundle.Unload(false);
                    unloaded.Add(abdata.name);
                }
            }
		    }
	    }
        foreach (string name in unloaded)
            normalPool.Remove(name);
        //主背景
        AssetBundle scenebundle = (AssetBundle)scenePool[Main.sceneMgr.currSceneName];
        // Unload(false) keeps objects already created from the scene bundle; the scenePool entry
        // goes, so a later query loads the scene again.
        if(scenebundle != null)
            scenebundle.Unload(false);
        scenePool.Remove(Main.sceneMgr.currSceneName);
	}
    
    //进入新场景前，卸载前一场景的专属资源
    public void PreEnterScene()
    {
        // Releases only the current scene bundle, the last step of EnterScene, and leaves
        // characters in normalPool untouched.
        AssetBundle scenebundle = (AssetBundle)scenePool[Main.sceneMgr.currSceneName];
        if (scenebundle != null)
            scenebundle.Unload(false);
        scenePool.Remove(Main.sceneMgr.currSceneName);
    }
    
	//ui管理里调用. The entry leaves normalPool, so a later query loads the bundle again.
	public void PreDelResource(string resname) {
        // Looks only in normalPool, whatever the type; a missing or still pending name does
        // nothing.
        ABdata abdata = (ABdata)normalPool[resname];
        if (abdata != null)
        {
            AssetBundle bundle = abdata.bundle;
            if (bundle != null)
                bundle.Unload(false);
            normalPool.Remove(resname);
        }
	}
	
	#endregion
	
	#region 对话语音与运镜动画(TalkWithDialog与CameraAnimationMgr)的动态加载
	//编辑器的情况下，动态加载会自动清空，所以在此只能针对真机保证运行的正确性。
	//其实在编辑器下的动态加载，会导致内存不断的上升，直到退出编辑器运行才会清掉内存。
	//因此特别注意资源的个数，咋一看整体好像内存很充裕，但循环播放就会极快的导致内存不够用....
    public void ClearDynamicAsset(List<string> names)
    {
        // A null list is ignored.
        if (names != null) {
        for (int i = 0; i < names.Count; i++)
        {
            string name = names[i];
            if (dynamicPool.ContainsKey(name) && dynamicPool.Contains(name))
            {
                // A pending entry is only removed; its coroutine still stores its data in
                // dynamicPool when the download ends.
                if (dynamicPool[name] != null)
                {
                    AssetBundle bundle = ((ABdata)dynamicPool[name]).bundle;
                    if (bundle != null)
                        bundle.Unload(true);
                    else
                        Debug.LogError("not have Asset:"+name);
                }
                dynamicPool.Remove(name);
            }
        }
        }
    }
    
    //动态清楚对话语音
    public void DeleteDynamicAsset(TaskStoryParam doneStory)	{
        // For each segment id, asks StoryResManager for the talk bundle names of (bigId, sid) and
        // frees them at once.
        for (int index = 0; index < doneStory.smallId.Count; index++)   {		//遍历故事里的段落
            string sid = doneStory.smallId[index];
            if (PlayerPrefs.GetString("RunEnv") == "Asset") {
            }
            
            List<string> talks = StoryResManager.getStoryTalk(doneStory.bigId, sid);
            if (talks != null)	{
                ClearDynamicAsset(talks);
            }
        }
    }
    
    /// <summary>
    /// Same walk as DeleteDynamicAsset, run as a coroutine after three seconds of scaled game time.
    /// </summary>
    private IEnumerator actualDelDynamic(TaskStoryParam doneStory)    {
        yield return new WaitForSeconds(3f);

        for (int index = 0; index < doneStory.smallId.Count; index++)   {		//遍历故事里的段落
                string sid = doneStory.smallId[index];
                if (PlayerPrefs.GetString("RunEnv") == "Asset") {
                }
                
                List<string> talks = StoryResManager.getStoryTalk(doneStory.bigId, sid);
                if (talks != null)	{
                    ClearDynamicAsset(talks);
                }
            }
    }
    
    //场景镜头动画中的动态资源
    public void DeleteSceneCameraAni(StoryAnimation SA, string sName)   {
        // Acts only when PlayerPrefs holds "Asset" under "RunEnv"; otherwise nothing is freed.
        if (PlayerPrefs.GetString("RunEnv") == "Asset")  { 
            StartCoroutine(actualDelAnimation(SA, sName));
        }
    }
    
    private IEnumerator actualDelAnimation(StoryAnimation SA, string sName)    {
        yield return new WaitForSeconds(3f);
        // For each entry of the given scene, the clips are removed from the main camera's
        // Animation before ClearDynamicAsset unloads the bundles that supplied them.
        for(int i=0; i<SA.SceneCameraAnis.Count; i++)  
        {
            SceneCamAni sca = SA.SceneCameraAnis[i];
            if(sName == sca.sceneName)
            {
                List<string> anis = sca.CamAnis;
                for(int j=0; j<anis.Count; j++)
                {
                    string aniname = anis[j];
                    Main.GameMainCamera.animation.RemoveClip(aniname);
                }
                
                ClearDynamicAsset(anis);
            }
        }
    }
	
	#endregion
	
	#region 任务信息加载
	/// <summary>
	/// Builds the same StreamingAssets URL as AssetBaseUrl by hand. The bundle's main TextAsset
	/// goes to Main.languageMgr with txtname, then the bundle is unloaded with true; nothing is
	/// pooled.
	/// </summary>
	public void LoadTaskInfo(string txtname)	{
        string url = "file://" + Application.dataPath + "/StreamingAssets/TaskInfo/" + txtname + ".ABdata";
		StartCoroutine(ieLoadTaskInfo(url, txtname));
    }
	
    private IEnumerator ieLoadTaskInfo(string url, string txtname)   {
        WWW www = new WWW(url);
        yield return www;
        TextAsset xmlFile = (TextAsset)www.assetBundle.mainAsset;

        Main.languageMgr.LoadAnTxTEx(xmlFile.text, txtname);

        www.assetBundle.Unload(true);
    }
	#endregion	
	
	#region 加载ui
	/// <summary>
	/// PlayerHead and ChangeScene must be active when this is called, since GameObject.Find skips
	/// inactive objects; both stay hidden until ieLoadUITxt ends.
	/// </summary>
	public void LoadUITxt()	{
	    string url = "file://" + Application.dataPath + "/StreamingAssets/TaskInfo/UIWindowChinese.ABdata";
        headUI      = GameObject.Find("PlayerHead");
		loadObj		= GameObject.Find("ChangeScene");
		loadObj.SetActive(false);
		headUI.SetActive(false);
		StartCoroutine(ieLoadUITxt(url));
    }
	
    private IEnumerator ieLoadUITxt(string url)  {
        WWW www = new WWW(url);
        yield return www;
        TextAsset xmlFile = (TextAsset)www.assetBundle.mainAsset;
        Localization.instance.LoadUIInfo(xmlFile);
        www.assetBundle.Unload(true);
		www = null;
		Main script = GameObject.Find("MainObject").GetComponent<Main>();
		loadObj.SetActive(true);
		headUI.SetActive(true);
		// LateAwake runs only after Localization has the UI text and both objects are shown again.
		script.LateAwake();
    }
    #endregion
}

/// <summary>
/// Pool record for normalPool, constPool and dynamicPool; bundle is null when the download failed.
/// </summary>
public class ABdata {
	public string name;
	public ABdataType type;
	public AssetBundle bundle;
}
