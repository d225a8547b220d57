using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//场景管理: scene changes (loading screen, scene bundle, level load), the changes that tasks make to
//other scenes (applied when the party gets there) and the timed black screen
public class GameSceneManager : MonoBehaviour
{
	public string currSceneName = "GameStart";
	//TeamBirthPos/BirthPos0<id> of the next level; empty keeps the party where it stands
	string birthPointId = string.Empty;
	bool bLoading = false;
	bool bLevelAsked = false;
	GameObject sceneInitObj;
	//其他场景的变化: SceneContent by scene name; allNpcs holds ArrayLists {kind, key, show} and {"pos", id, pos, angle}
	Hashtable sceneContents = new Hashtable();
	//黑屏: 0 none, 1 darkening, 2 dark, 3 brightening
	int blackStep = 0;
	float blackAlpha = 0f;
	float blackSpeed;
	float blackEnd;
	float darkTime, outSpeed, addSpeed, subSpeed;
	Texture2D blackTexture;

	public void Init()
	{
		currSceneName = Application.loadedLevelName;
		Main.assetMgr.SceneLoadFinish += OnSceneLoadFinish;
		blackTexture = (Texture2D)Resources.Load("UIResource/Texture/brick 1", typeof(Texture2D));
	}

	//新游戏: every scene as it was, scene open states back to the start
	public void Clear()
	{
		sceneContents.Clear();
		birthPointId = string.Empty;
		ResetBackTime();
		Main.SceneOpenMgr.Clear();
		Main.SceneOpenMgr.InitState();
		Main.blurManager.ResetBlurObj();
	}

	public string GetCurrSceneName()
	{
		return currSceneName;
	}

	//加载场景: the old scene's bundle is freed, the new one loaded, then its level
	public void LoadScene(string sceneName, string birthPoint, bool bChangeUI)
	{
		if (bLoading)
		{
			Debug.LogError("LoadScene " + sceneName + ": still loading " + currSceneName);
			return;
		}
		bLoading = true;
		bLevelAsked = false;
		birthPointId = birthPoint == null ? string.Empty : birthPoint;
		ResetBackTime();
		Main.stateMgr.setCurrState(GameStateManager.GameState.ChangeScene);
		if (bChangeUI)
		{
			FightUIInterface.StartChangeScene();
			FightUIInterface.CloseUIWindow();
		}
		Main.blurManager.ResetBlurObj();
		// currSceneName still names the old scene here
		Main.assetMgr.PreEnterScene();
		currSceneName = sceneName;
		// the old level's init object goes with the old level
		if (sceneInitObj != null)
		{
			Destroy(sceneInitObj);
			sceneInitObj = null;
		}
		if (Main.assetMgr.querySceneAsset(sceneName))
		{
			OnSceneLoadFinish();
		}
	}

	void OnSceneLoadFinish()
	{
		if (!bLoading || bLevelAsked)
		{
			return;
		}
		bLevelAsked = true;
		Application.LoadLevel(currSceneName);
	}

	void OnLevelWasLoaded(int level)
	{
		if (!bLoading || Application.loadedLevelName != currSceneName)
		{
			return;
		}
		bLoading = false;
		// the level's SceneInitControl loads its bundles and then enters the scene
		sceneInitObj = GameObject.Find("SceneInitControl");
	}

	//回主菜单: first start stays in the boot level and wakes the UI (logo, then the menu)
	public void LoadMainMenu(bool isFirst)
	{
		if (isFirst)
		{
			currSceneName = Application.loadedLevelName;
			Main.uiMgr.uiInterface.gameObject.SetActive(true);
			return;
		}
		//the game is left: its actors and party go (the next new game or load makes the party anew)
		Main.actorMgr.Init();
		LoadScene("MainMenu", string.Empty, true);
	}

	//SceneInitControl.EnterScene, after the actors are in: the birth point and the stored changes
	public void EnterScene()
	{
		if (birthPointId != string.Empty)
		{
			// the party side by side at the birth point, the hero first
			Transform pos = GameObject.Find("10_DesignLevel/LevelFunc/TeamBirthPos/BirthPos0" + birthPointId).transform;
			int i = 0;
			foreach (Actor act in Main.actorMgr.GetMajorMinorActors())
			{
				act.moveCtrl.SetPosition(pos.position + pos.right * i);
				act.moveCtrl.SetAngle(pos.eulerAngles);
				i++;
			}
			birthPointId = string.Empty;
		}
		SceneContent content = (SceneContent)sceneContents[currSceneName];
		if (content == null)
		{
			return;
		}
		foreach (ArrayList one in content.allNpcs)
		{
			ApplyNpc(one);
		}
		ShowWeather(content.weather);
	}

	//作弊: NPC ids shown or hidden in a scene
	public void ChangeSceneData(string sceneName, List<int> ids, bool show)
	{
		foreach (int id in ids)
		{
			AddNpcChange(sceneName, "id", id.ToString(), show);
		}
	}

	//修改其他场景NPC初始位置、朝向
	public void ChangeSceneNpcPos(string sceneName, int id, Vector3 pos, Vector3 angle)
	{
		ArrayList one = new ArrayList();
		one.Add("pos"); one.Add(id.ToString()); one.Add(pos); one.Add(angle);
		SceneContent content = GetContent(sceneName);
		// a later position replaces the earlier one
		foreach (ArrayList old in new ArrayList(content.allNpcs))
		{
			if ((string)old[0] == "pos" && (string)old[1] == id.ToString())
			{
				content.allNpcs.Remove(old);
			}
		}
		content.allNpcs.Add(one);
		if (IsCurrScene(sceneName))
		{
			ApplyNpc(one);
		}
	}

	//显示/隐藏 NPC: Null and CurrentScene mean this scene; another scene keeps the change until the party gets there
	public void ShowHideNpc(MainTaskNode node, bool show)
	{
		string sceneName = node.scenename.ToString();
		if (node.scenename == SceneName.Null || node.scenename == SceneName.CurrentScene)
		{
			sceneName = Application.loadedLevelName;
		}
		if (node.troopid != string.Empty)
		{
			AddNpcChange(sceneName, "team", GameData.ReadInt(node.troopid).ToString(), show);
		}
		foreach (string id in node.npcids.Split('-'))
		{
			if (GameData.ReadInt(id) != 0)
			{
				AddNpcChange(sceneName, "id", GameData.ReadInt(id).ToString(), show);
			}
		}
		foreach (string name in node.allNodeStr.Split('-'))
		{
			if (name != string.Empty)
			{
				AddNpcChange(sceneName, "name", name, show);
			}
		}
	}

	//天气
	public void ChangeSceneWeather(string sceneName, int weatherID)
	{
		GetContent(sceneName).weather = weatherID;
		if (IsCurrScene(sceneName))
		{
			ShowWeather(weatherID);
		}
	}

	//黑屏: darkens at inSpeed (alpha per second, growing by add each second), stays dark for
	//darkTimes seconds, then brightens at outSpeed (slowing by sub each second)
	public void SetInOutPara(float darkTimes, bool bShow, float inSpeed, float i_outSpeed, float i_addSpeed, float i_subSpeed)
	{
		if (!bShow)
		{
			ResetBackTime();
			return;
		}
		darkTime = darkTimes;
		outSpeed = i_outSpeed;
		addSpeed = i_addSpeed;
		subSpeed = i_subSpeed;
		blackSpeed = inSpeed;
		blackStep = 1;
	}

	public void ResetBackTime()
	{
		blackStep = 0;
		blackAlpha = 0f;
	}

	void Update()
	{
		float dt = Time.deltaTime;
		if (blackStep == 1)
		{
			blackSpeed += addSpeed * dt;
			blackAlpha += blackSpeed * dt;
			if (blackSpeed <= 0f || blackAlpha >= 1f)
			{
				blackAlpha = 1f;
				blackStep = 2;
				blackEnd = Time.time + darkTime;
			}
		}
		else if (blackStep == 2)
		{
			if (Time.time >= blackEnd)
			{
				blackStep = 3;
				blackSpeed = outSpeed;
			}
		}
		else if (blackStep == 3)
		{
			// at least 0.1 a second, so it always ends
			blackSpeed = Mathf.Max(blackSpeed - subSpeed * dt, 0.1f);
			blackAlpha -= blackSpeed * dt;
			if (blackAlpha <= 0f)
			{
				ResetBackTime();
			}
		}
	}

	void OnGUI()
	{
		if (blackStep == 0)
		{
			return;
		}
		GUI.color = new Color(0, 0, 0, blackAlpha);
		GUI.depth = -1000;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
	}

	SceneContent GetContent(string sceneName)
	{
		SceneContent content = (SceneContent)sceneContents[sceneName];
		if (content == null)
		{
			content = new SceneContent();
			content.name = sceneName;
			content.allNpcs = new ArrayList();
			content.allTreasureBox = new ArrayList();
			sceneContents[sceneName] = content;
		}
		return content;
	}

	bool IsCurrScene(string sceneName)
	{
		return sceneName == Application.loadedLevelName && !bLoading;
	}

	void AddNpcChange(string sceneName, string kind, string key, bool show)
	{
		ArrayList one = new ArrayList();
		one.Add(kind); one.Add(key); one.Add(show);
		SceneContent content = GetContent(sceneName);
		// the newest change of one NPC wins
		foreach (ArrayList old in new ArrayList(content.allNpcs))
		{
			if ((string)old[0] == kind && (string)old[1] == key)
			{
				content.allNpcs.Remove(old);
			}
		}
		content.allNpcs.Add(one);
		if (IsCurrScene(sceneName))
		{
			ApplyNpc(one);
		}
	}

	void ApplyNpc(ArrayList one)
	{
		string kind = (string)one[0];
		string key = (string)one[1];
		if (kind == "pos")
		{
			foreach (Actor act in Main.actorMgr.GetTaskActorsFromID(int.Parse(key)))
			{
				act.moveCtrl.SetPosition((Vector3)one[2]);
				act.moveCtrl.SetAngle((Vector3)one[3]);
			}
			return;
		}
		bool show = (bool)one[2];
		ArrayList list = new ArrayList();
		if (kind == "team")
		{
			if (show)
			{
				Main.actorMgr.DisplayTeam(int.Parse(key));
			}
			else
			{
				Main.actorMgr.HideTeam(int.Parse(key));
			}
		}
		else if (kind == "id")
		{
			list.Add(int.Parse(key));
			if (show)
			{
				Main.actorMgr.DisplayActorsByIDList(list);
			}
			else
			{
				Main.actorMgr.HideActorsByIDList(list);
			}
		}
		else
		{
			list.Add(key);
			if (show)
			{
				Main.actorMgr.DisplayActorsByNameList(list);
			}
			else
			{
				Main.actorMgr.HideActorsByNameList(list);
			}
		}
	}

	//the level's "Weather" object holds one child per weather id; only the chosen one shows
	void ShowWeather(int weatherID)
	{
		Transform weather = GameObject.Find("Weather").transform;
		for (int i = 0; i < weather.childCount; i++)
		{
			Transform one = weather.GetChild(i);
			one.gameObject.SetActive(one.name == weatherID.ToString());
		}
	}
}
