using UnityEngine;
using System.Collections.Generic;

//场景物体生成: a game level loads its config, then its camera and level bundles (GlobalBundleMgr), puts
//their objects in the scene, frees the bundles and enters the scene; a menu level enters at once
public class SceneObjGenerater : MonoBehaviour
{
	string loadingScene = string.Empty;
	//bundles still loading for loadingScene
	List<string> waitBundles = new List<string>();
	List<string> loadedBundles = new List<string>();

	public void Init()
	{
		Main.assetMgr.AssetLoadFinish += OnAssetLoadFinish;
		Main.assetMgr.SceneConfigFinish += OnSceneConfigFinish;
	}

	public void LoadSceneFromAsset()
	{
		loadingScene = Application.loadedLevelName;
		waitBundles.Clear();
		loadedBundles.Clear();
		if (!GlobalBundleMgr.SceneLevelDic.ContainsKey(loadingScene))
		{
			EnterLevel();
			return;
		}
		Main.assetMgr.GetSceneConfigAsset(loadingScene);
	}

	void OnSceneConfigFinish(string name, ScenePackData data)
	{
		if (name != loadingScene)
		{
			return;
		}
		string camera = GlobalBundleMgr.SceneCameraDic[name];
		string level = GlobalBundleMgr.SceneLevelDic[name];
		waitBundles.Add(camera);
		waitBundles.Add(level);
		QueryBundle(camera, ABdataType.SceneCamera);
		QueryBundle(level, ABdataType.SceneLevel);
	}

	void QueryBundle(string name, ABdataType type)
	{
		Object asset = Main.assetMgr.queryNormalAsset(name, type);
		// not loaded yet: AssetLoadFinish follows
		if (asset != null)
		{
			BundleReady(name, asset);
		}
	}

	void OnAssetLoadFinish(string name, ABdataType type)
	{
		if (type != ABdataType.SceneCamera && type != ABdataType.SceneLevel)
		{
			return;
		}
		if (waitBundles.Contains(name))
		{
			BundleReady(name, Main.assetMgr.queryNormalAsset(name, type));
		}
	}

	void BundleReady(string name, Object asset)
	{
		if (!waitBundles.Remove(name))
		{
			return;
		}
		loadedBundles.Add(name);
		GameObject prefab = asset as GameObject;
		if (prefab != null)
		{
			GameObject obj = (GameObject)Instantiate(prefab);
			obj.name = prefab.name;
		}
		if (waitBundles.Count == 0)
		{
			EnterLevel();
			// 镜头和关卡两个包在进入场景后释放
			foreach (string one in loadedBundles)
			{
				Main.assetMgr.PreDelResource(one);
			}
		}
	}

	void EnterLevel()
	{
		loadingScene = string.Empty;
		GameObject.Find("SceneInitControl").GetComponent<SceneInitControl>().EnterScene();
	}
}
