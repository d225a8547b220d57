using UnityEngine;
using System.Collections.Generic;

//世界地图: the area map is the full view of this scene's map; the world map lists the scenes entered,
//with the tip of those closed now
public class MapManage : MonoBehaviour
{
	GameObject areaMap;
	GameObject worldMap;
	UILabel sceneListLabel;
	MiniMapManage miniMap;
	bool bAreaMap = false;

	public void InitAwake()
	{
		areaMap = transform.FindChild("AreaMap").gameObject;
		worldMap = transform.FindChild("WorldMap").gameObject;
		sceneListLabel = transform.FindChild("WorldMap/SceneLabel").GetComponent<UILabel>();
		miniMap = GameObject.Find("KGFMiniMapRoot").GetComponent<MiniMapManage>();
		gameObject.SetActive(false);
	}

	//区域地图 (go null: this scene)
	public void OpenAreaMap(GameObject go)
	{
		gameObject.SetActive(true);
		areaMap.SetActive(true);
		worldMap.SetActive(false);
		bAreaMap = true;
		miniMap.SetShowFullMap();
	}

	public void OpenWorldMap()
	{
		gameObject.SetActive(true);
		areaMap.SetActive(false);
		worldMap.SetActive(true);
		bAreaMap = false;
		string text = string.Empty;
		foreach (OneSceneState one in Main.SceneOpenMgr.GetOpenScenes())
		{
			if (text != string.Empty)
			{
				text += "\n";
			}
			text += MiniMapConfig.GetChinaSceneName(one.sceneName);
			if (!one.state)
			{
				text += " " + one.tiShi;
			}
		}
		sceneListLabel.text = text;
	}

	public void ExitMap()
	{
		bAreaMap = false;
		gameObject.SetActive(false);
	}

	public bool GetAreaMapActive()
	{
		return bAreaMap && gameObject.activeSelf;
	}
}
