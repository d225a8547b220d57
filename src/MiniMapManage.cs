using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//小地图: the HUD map of the level's map system (KGF), its full view, its zoom and lock buttons, and the
//markers of task places and of the people in the scene (children of "Points")
public class MiniMapManage : MonoBehaviour
{
	//a full window is open over the game (set with every window open, cleared on the way back to the HUD)
	static bool s_bWindowOpen = false;
	//the HUD map's visibility before the full view; restored when it closes
	public bool SaveChangeMapState = true;
	bool bFullMap = false;
	GameObject miniMapUI;
	Transform points;
	List<GameObject> mapButtons = new List<GameObject>();
	List<GameObject> taskPoints = new List<GameObject>();
	//人物标记 by the person's object
	Hashtable personPoints = new Hashtable();

	public void Init()
	{
		miniMapUI = transform.FindChild("MiniMapUI").gameObject;
		points = transform.FindChild("Points");
		mapButtons.Clear();
		foreach (KGFMapNGUIZoomIn one in GetComponentsInChildren<KGFMapNGUIZoomIn>(true))
		{
			mapButtons.Add(one.gameObject);
		}
		foreach (KGFMapNGUIZoomOut one in GetComponentsInChildren<KGFMapNGUIZoomOut>(true))
		{
			mapButtons.Add(one.gameObject);
		}
		foreach (KGFMapNGUILock one in GetComponentsInChildren<KGFMapNGUILock>(true))
		{
			mapButtons.Add(one.gameObject);
		}
	}

	public static void SetMimiMapVisible(bool isWindowOpen)
	{
		s_bWindowOpen = isWindowOpen;
	}

	//a drag that ends over the game (no window open) takes its blocker down
	public static bool isMiniMapObj()
	{
		return !s_bWindowOpen;
	}

	//the level's map, null in a scene without one
	public GameObject GetMiniMapObject()
	{
		KGFMapSystem map = KGFAccessor.GetObject<KGFMapSystem>();
		return map == null ? null : map.gameObject;
	}

	public bool IsFullMiniMap()
	{
		return bFullMap;
	}

	public void SetMiniMapStates(bool visible)
	{
		miniMapUI.SetActive(visible && GetMiniMapObject() != null);
	}

	public void SetBtnControlMiniMap(bool enable)
	{
		foreach (GameObject one in mapButtons)
		{
			one.SetActive(enable);
		}
	}

	//全屏地图
	public void SetShowFullMap()
	{
		if (!bFullMap)
		{
			SaveChangeMapState = miniMapUI.activeSelf;
		}
		bFullMap = true;
		KGFMapSystem map = KGFAccessor.GetObject<KGFMapSystem>();
		if (map != null)
		{
			map.SetFullscreen(true);
		}
		miniMapUI.SetActive(map != null);
	}

	//isCloseAll: back to the game as well (HUD, backdrop, the map as it was)
	public void CloseFullMap(bool isCloseAll)
	{
		bFullMap = false;
		KGFMapSystem map = KGFAccessor.GetObject<KGFMapSystem>();
		if (map != null)
		{
			map.SetFullscreen(false);
		}
		if (isCloseAll)
		{
			FightUIInterface.CloseUIBGBox();
			FightUIInterface.uiInterface.CloseSystemWindow();
			SetMiniMapStates(SaveChangeMapState);
		}
	}

	//任务提示: the task places in this scene
	public void ShowTaskPrompt(List<MiniMapTaskPos> taskList)
	{
		ClearTaskPrompt();
		foreach (MiniMapTaskPos one in taskList)
		{
			if (one.sceneName != Application.loadedLevelName)
			{
				continue;
			}
			GameObject point = new GameObject("TaskPoint" + one.TaskId + "_" + one.PartId);
			point.transform.parent = points;
			point.transform.position = one.Pos;
			taskPoints.Add(point);
		}
	}

	public void ClearTaskPrompt()
	{
		foreach (GameObject one in taskPoints)
		{
			Destroy(one);
		}
		taskPoints.Clear();
	}

	//场景中的人物 (RoleStatus); null keeps the people and only drops those gone
	public void AddSceneAllPerson(ArrayList list)
	{
		if (list != null)
		{
			foreach (GameObject point in personPoints.Values)
			{
				Destroy(point);
			}
			personPoints.Clear();
			foreach (RoleStatus status in list)
			{
				if (status.obj == null || personPoints.ContainsKey(status.obj))
				{
					continue;
				}
				GameObject point = new GameObject("Person_" + status.szName);
				point.transform.parent = points;
				personPoints[status.obj] = point;
			}
		}
		LateUpdate();
	}

	public void ClearOnePointPrompt(GameObject obj)
	{
		GameObject point = (GameObject)personPoints[obj];
		if (point != null)
		{
			Destroy(point);
		}
		personPoints.Remove(obj);
	}

	//人物标记跟随人物
	void LateUpdate()
	{
		foreach (GameObject obj in new ArrayList(personPoints.Keys))
		{
			if (obj == null)
			{
				Destroy((GameObject)personPoints[obj]);
				personPoints.Remove(obj);
				continue;
			}
			((GameObject)personPoints[obj]).transform.position = obj.transform.position;
		}
	}
}
