/*
 * Holds the in-game HUD: a main hero panel, a teammate panel, a grid of enemy (boss) panels and an
 * item bar, all found by child name in InitAwake. Display refreshes these panels from the actor
 * manager's boss list or forwards a skill cooldown value. The item-bar methods pass straight
 * through to the main panel. ChooseOpenWindow and ChooseCloseWindow switch the same set of
 * sub-objects on and off while keeping the window itself active.
 */
using System.Collections;
using UnityEngine;

public class MainWindow : MonoBehaviour
{
	/// <summary>
	/// 获取主界面 Trans组件类
	/// </summary>
	private Transform enemyPosObj;
	private UIMajorInfo uiMajorInfo;
	private UIMinorInfo uiMinorInfo;
	private GameObject lifeObj;
	private GameObject itemUIObj;

  #region Field Definition
  private Hashtable enemyUIList = new Hashtable();
  #endregion

  #region Public methods
  public void InitAwake()
  {
  	// GetComponentsInChildren without includeInactive skips inactive children, so the named
  	// objects must be active when this runs.
  	Transform[] trans = this.transform.GetComponentsInChildren<Transform>();
  	foreach(Transform child in trans) 
  	{
  		switch(child.name) 
  		{
  			case "MajorInfo": 
  				uiMajorInfo = child.gameObject.GetComponent<UIMajorInfo>();
  				uiMajorInfo.InitAwake();
				lifeObj = child.Find("HeroLifeUIAnchor").gameObject;
  				break;
  			case "TeammateTable":
  				uiMinorInfo = child.gameObject.GetComponent<UIMinorInfo>();
  				uiMinorInfo.InitAwake();
  				break;
  			case "EnemyGrid":
				enemyPosObj = child;
				for(int snum =0;snum < child.childCount;snum++)
				{
					var ch = child.GetChild(snum);
					// Drops the first nine characters of the child name and parses the rest as the
					// panel key, so the keys follow the numbering in the names.
					int index = int.Parse(ch.name.Substring(9,ch.name.Length - 9));
					UIEnemyInfo enemyInfo = ch.GetComponent<UIEnemyInfo>();
					enemyInfo.InitAwake();
					enemyUIList.Add(index,enemyInfo);
					// Every enemy panel starts closed; Display later opens as many as there are
					// bosses.
					enemyInfo.Close();
				}
  				break;
			case"ItemContainer":
				itemUIObj = child.gameObject;
				break;
			default:
  				break;
  		}
  	}
  }
	
  /// <summary>
  /// 等待管理器加载完毕之后打开此界面
  /// </summary>
  public void Open()
  {
  	this.gameObject.SetActive(true);
  	SetDaoJuLanActive(true);
  	FlushItemUIList ();
  }

  public void SetDaoJuLanActive(bool state)
  {
  	itemUIObj.SetActive(state);
  }

  public void Close()
  {
		this.gameObject.SetActive(false);
  }

  #endregion
  public void ChooseOpenWindow()
  {
		SetDaoJuLanActive(true);
		this.gameObject.SetActive(true);
		uiMinorInfo.gameObject.SetActive(true);
		lifeObj.SetActive(true);
		uiMajorInfo.mainBtnObj.SetActive(true);
		enemyPosObj.gameObject.SetActive(true);
	}

  #region 道具栏Hide界面的时候将道具栏的child对象不可见
  /// <summary>
  /// 设置道具栏可见性的时候注意
  /// 天赋的界面和游戏内的Mian界面的tween列表不相同
  /// 已经写死，不要再扩展
  /// </summary>
	public void SetDaoJuLanVisible(bool isShow)
	{
		uiMajorInfo.gameObject.SetActive(isShow);
	}

	public void SetDaoJuChildrenVisible(bool flag)
	{
		uiMajorInfo.SetDaoJuLanVisible(flag);
	}
    #endregion

	public void ChooseCloseWindow()
	{
		this.gameObject.SetActive(true);
		uiMinorInfo.gameObject.SetActive(false);
		// Passing 0 hides every enemy panel without moving the grid.
		SetEnemyUIVisible(0);
		lifeObj.SetActive(false);
		uiMajorInfo.mainBtnObj.SetActive(false);
		enemyPosObj.gameObject.SetActive(false);
	}

  private void SetEnemyUIVisible(int index)
  {
  	// One boss centers the grid at x 0, two shift it to x -280, and any other count leaves x
  	// unchanged.
  	if(index == 1)
  	{
			enemyPosObj.localPosition = new Vector3(0,enemyPosObj.localPosition.y,enemyPosObj.localPosition.z);
  	}else if(index == 2)
  	{
  		enemyPosObj.localPosition = new Vector3(-280,enemyPosObj.localPosition.y,enemyPosObj.localPosition.z);
  	}
  	for(int snum = 0;snum < enemyUIList.Count;snum ++)
  	{
  		UIEnemyInfo uiEI = (UIEnemyInfo)enemyUIList[snum];
  		// Panels with a key below index are shown; for example, index 2 shows panels 0 and 1 and
  		// hides the rest.
  		if(snum < index)
  		{
  			uiEI.gameObject.SetActive(true);
  		}else 
  		{
  			uiEI.gameObject.SetActive(false);
  		}
  	}
  }

  public void Display(UIUpdateDataType eType, int i_nData)
  {
  	// Updates are ignored while the HUD is hidden.
  	if(!this.gameObject.activeInHierarchy) 
  	{
  		return;
  	}

  	// All (the bUpdateUI refresh, the death window) redraws the hero panels too.
  	if(eType == UIUpdateDataType.HeroInfo || eType == UIUpdateDataType.All)
  	{
  		uiMajorInfo.Display();
			uiMinorInfo.Display();
			ArrayList bosses = Main.actorMgr.GetBossStatus();

			if(bosses == null || bosses.Count <= 0) 
			{
				// With no bosses, all enemy panels are hidden and the refresh stops.
				SetEnemyUIVisible(0);
				return;
			}else
			{
	  			SetEnemyUIVisible(bosses.Count);
	  			for(int snum = 0; snum < bosses.Count;snum ++)
	  			{
	  				RoleStatus role = (RoleStatus)bosses[snum];
	  				// Boss snum is drawn in panel snum, matching the panels SetEnemyUIVisible has
	  				// just shown.
	  				UIEnemyInfo enemyInf = (UIEnemyInfo)enemyUIList[snum];
	  				enemyInf.Display(role);
	  			}
			}
  	} else if(eType == UIUpdateDataType.SkillCDTime) 
  	{
			// For SkillCDTime, i_nData is passed on to the main panel's skill mask.
			uiMajorInfo.SetCurrentSkillMask(i_nData);
  	}
  }

  /// <summary>
  /// 刷新道具栏
  /// </summary>
  /// <param name="dragObj">触发丢弃事件传入的参数</param>
  public void FlushDJL(OneItemDragEvent dragObj)
  {
  	uiMajorInfo.OnDiscardItem(dragObj);
  }
  /// <summary>
  /// 进入战斗获取特效后的道具栏刷新
  /// </summary>
  public void FlushItemUIList()
  {
		uiMajorInfo.FlushItemUIList();
  }

	/// <summary>
	/// 当打开某个界面的时候使得道具栏跟随界面而起相应的动作
	/// </summary>
	/// <param name="windowName">Window name.</param>
	public void SetDJLPosition(string windowName)
	{
		uiMajorInfo.SetDaoJuLanPosition(windowName);
	}

	/// <summary>
	/// 清除特效
	/// </summary>
	public void ClearEffect(int id)
	{
		uiMajorInfo.CheckItemEffect(id);
	}
}
