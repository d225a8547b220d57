/*
 * InitAwake must run first: it finds the title buttons and builds one OneSaveDataAndUI per grid
 * child, keyed by the number in the child's name. It also wires the page manager and the mouse
 * events. Open reloads every save into saveDatas and starts on page 1 with nothing chosen. A click
 * chooses a save index, and a double click or PopClickSureSaveGame writes it. SetTotalPage keeps
 * the page count one position past the highest save, so a free slot can always be reached.
 */
using UnityEngine;
using System.Collections;

//存盘窗口: the save-side twin of ReadWindows (same grid, one line a page). Grid position p
//(slot + page offset) is save index p; position 0 shows the autosave, which is not written here.
//A save goes through ArchiveManager.Save, which refreshes the slot through FightUIInterface.FlushSaveGameData.
public class SaveWindows : MonoBehaviour
{
	private UILabel taskTitleLa;
	private UILabel sceneNameLa;
	private UILabel gameTimeLa;
	private UILabel gameSystemTimeLa;
	private UILabel taskMsgLa;
	private UITexture gamePhotoSp;

	/// <summary>
	/// Title buttons keyed by the number from the sixth character of each child name.
	/// </summary>
	private Hashtable imgBtnList = new Hashtable();
	//格子序号 -> OneSaveDataAndUI
	private Hashtable saveUIList = new Hashtable();
	//存档序号 -> ArchiveShowData
	private Hashtable saveDatas = new Hashtable();

	private ChangePageManage pageManage;
	/// <summary>
	/// One row per page step, so turning a page shifts every slot's save index by one.
	/// </summary>
	private int lineCount = 1;
	//选中的存档序号, -1 none
	private int currSaveCount = -1;

	public void InitAwake()
	{
		transform.localPosition = Vector3.zero;
		ScrollBarReceiveEvent scBar = transform.Find("CenterAnchor/MoveUI/DragBar/BagScrollBar").GetComponent<ScrollBarReceiveEvent>();

		Transform title = transform.Find("PublicBG/UITitleAnchor/UITitle");
		for (int i = 0; i < title.childCount; i++)
		{
			Transform child = title.GetChild(i);
			// Each title child name needs an integer from its sixth character; int.Parse throws
			// otherwise.
			int key = int.Parse(child.name.Substring(5));
			imgBtnList.Add(key, child.Find("Image Button").GetComponent<UIImageButton>());
		}

		Transform grid = transform.Find("CenterAnchor/MoveUI/SaveGridUI");
		// The collider lets the grid itself take scroll events, which go to the page manager.
		BoxCollider gridBox = grid.gameObject.AddComponent<BoxCollider>();
		pageManage = grid.gameObject.AddComponent<ChangePageManage>();
		pageManage.lineCount = lineCount;
		pageManage.myCustomScrollbar = scBar.GetComponent<CustomScrollBar>();
		pageManage.onMouseClickEvent += OnChangePage;
		pageManage.onMouseScrollEvent += OnChangePage;
		pageManage.onMoveScrollEvent += OnChangePage;
		pageManage.onScrollCDTime = 0.0001f;
		UIEventListener.Get(gridBox.gameObject).onScroll += OnScrollGameUI;

		for (int i = 0; i < grid.childCount; i++)
		{
			Transform mySave = grid.GetChild(i);
			//格子序号: the number after the first 8 characters, as in ReadWindows
			int flag = int.Parse(mySave.name.Substring(8));
			OneSaveDataAndUI oneSave = new OneSaveDataAndUI();
			oneSave.bgBtnImg = mySave.GetComponent<UIImageButton>();
			oneSave.saveBox = mySave.GetComponent<BoxCollider>();
			oneSave.mTransObj = mySave.gameObject;
			oneSave.screneNameLa = mySave.Find("Label").GetComponent<UILabel>();
			saveUIList.Add(flag, oneSave);
			UIEventListener listener = UIEventListener.Get(mySave.gameObject);
			listener.onClick += OnClickSelectedSaveGame;
			listener.onDoubleClick += OnDoubleClickSaveGame;
			listener.onHover += OnHoverSaveGame;
			listener.onScroll += OnScrollGameUI;
		}
		pageManage.pageTotal = saveUIList.Count;

		taskTitleLa = transform.Find("RightAnchor/TitleLabel").GetComponent<UILabel>();
		sceneNameLa = transform.Find("RightAnchor/AreaLabel").GetComponent<UILabel>();
		gameTimeLa = transform.Find("RightAnchor/GameTimeLabel").GetComponent<UILabel>();
		gameSystemTimeLa = transform.Find("RightAnchor/SaveGameTimeLabel").GetComponent<UILabel>();
		taskMsgLa = transform.Find("RightAnchor/GameMsgLabel").GetComponent<UILabel>();
		gamePhotoSp = transform.Find("RightAnchor/CurrSaveMap").GetComponent<UITexture>();
		// Starts with the detail labels empty.
		ShowSaveMessage(null);
	}

	#region 打开关闭
	public void Open()
	{
		SetGameTitleState(true);
		gameObject.SetActive(true);
		Display();
	}

	public void Close()
	{
		gameObject.SetActive(false);
		SetGameTitleState(false);
	}
	#endregion

	//存档后刷新: the slot of the save shows it, and the window shows it chosen
	public void FlushSavaGame(int index, ArchiveShowData oneSave)
	{
		saveDatas[index] = oneSave;
		// The autosave is stored but needs no page move or selection.
		if (index == 0)
		{
			return;
		}
		SetTotalPage();
		int page = pageManage.currentPage;
		if (index < SaveIndex(0, page) || index > SaveIndex(saveUIList.Count - 1, page))
		{
			// Picks the page that puts the save in the last slot: with 5 slots, index 10 gives
			// page 7, which shows indices 6..10.
			page = Mathf.Max(1, index - saveUIList.Count + 2);
			pageManage.currentPage = page;
		}
		currSaveCount = index;
		ShowCurrPageSaveData(page);
	}

	//确认存档 (double-click or the sure button)
	public void PopClickSureSaveGame()
	{
		// No choice (-1) and the autosave (0) are refused, so position 0 is never written here.
		if (currSaveCount < 1)
		{
			return;
		}
		ArchiveShowData data = Main.archiveMgr.Save(currSaveCount);
		// The popup opens only when Save returned data and a popup instance exists.
		if (data != null && SaveGamePopWnd.popWnd != null)
		{
			SaveGamePopWnd.OpenSaveGamePopWnd(MiniMapConfig.GetChinaSceneName(data.sceneName));
		}
	}

	private void Display()
	{
		// Rebuilt from the archive manager on every open; the autosave takes key 0 when there is
		// one.
		saveDatas.Clear();
		if (Main.archiveMgr.getAutoShowData() != null)
		{
			saveDatas[0] = Main.archiveMgr.getAutoShowData();
		}
		foreach (ArchiveShowData one in Main.archiveMgr.getArchiveShowDatas())
		{
			saveDatas[one.index] = one;
		}
		// Nothing is chosen after opening, so the sure button does nothing until a slot is
		// clicked.
		currSaveCount = -1;
		SetTotalPage();
		pageManage.currentPage = 1;
		ShowCurrPageSaveData(1);
	}

	//always one free position after the last save
	private void SetTotalPage()
	{
		int count = saveUIList.Count;
		foreach (int index in saveDatas.Keys)
		{
			// Example: with 5 slots and saves up to index 7, count is 9, giving 5 pages; the last
			// shows 4..8, and 8 is free.
			count = Mathf.Max(count, index + 2);
		}
		pageManage.totalPage = count - saveUIList.Count + 1;
	}

	private int SaveIndex(int slot, int page)
	{
		// Example: slot 2 on page 3 is save index 4.
		return slot + (page - 1) * lineCount;
	}

	private void ShowCurrPageSaveData(int page)
	{
		for (int i = 0; i < saveUIList.Count; i++)
		{
			// Slots are read by keys 0..Count-1, so the grid child numbers must run from 0 without
			// gaps.
			OneSaveDataAndUI slot = (OneSaveDataAndUI)saveUIList[i];
			int index = SaveIndex(i, page);
			ArchiveShowData data = (ArchiveShowData)saveDatas[index];
			slot.saveIndex = index;
			slot.oneSaveData = data;
			slot.screneName = data != null ? MiniMapConfig.GetChinaSceneName(data.sceneName) : string.Empty;
			// Only page 1's first slot is position 0, and it carries the autosave label even when
			// empty.
			slot.screneNameLa.text = index == 0 ? Localization.Localize("SaveWindow-AutoSave") : slot.screneName;
			slot.taskDatas = data != null ? data.taskDes : null;
			//the autosave slot can be looked at only when there is one
			slot.saveBox.enabled = index != 0 || data != null;
			slot.mTransObj.SetActive(true);
			// The chosen save's slot shows the hover sprite with its button switched off.
			SetClickTitelBG(slot.bgBtnImg, index != currSaveCount);
		}
		ShowSaveMessage(currSaveCount >= 0 ? (ArchiveShowData)saveDatas[currSaveCount] : null);
	}

	private void OnChangePage(GameObject go, int page)
	{
		ShowCurrPageSaveData(page);
	}

	private void OnScrollGameUI(GameObject go, float delta)
	{
		pageManage.MouseScrollSetPage(delta);
	}

	public void OnClickChangeLine(GameObject go)
	{
		// Passes 1 for BottomImageButton and -1 for any other button to the page manager.
		pageManage.MouseClickSetPage(go.name == "BottomImageButton" ? 1 : -1);
	}

	private OneSaveDataAndUI GetSlot(GameObject go)
	{
		// Uses the same name parsing as InitAwake, so each event finds its slot by its grid
		// number.
		return (OneSaveDataAndUI)saveUIList[int.Parse(go.name.Substring(8))];
	}

	private void OnClickSelectedSaveGame(GameObject go)
	{
		OneSaveDataAndUI slot = GetSlot(go);
		// Clicking the chosen slot again changes nothing.
		if (slot.saveIndex == currSaveCount)
		{
			return;
		}
		currSaveCount = slot.saveIndex;
		ShowCurrPageSaveData(pageManage.currentPage);
	}

	private void OnDoubleClickSaveGame(GameObject go)
	{
		// Selecting first makes the double-clicked slot the one that is saved.
		OnClickSelectedSaveGame(go);
		PopClickSureSaveGame();
	}

	private void OnHoverSaveGame(GameObject go, bool state)
	{
		OneSaveDataAndUI slot = GetSlot(go);
		// The chosen slot ignores hover and keeps its look.
		if (slot.saveIndex != currSaveCount)
		{
			slot.bgBtnImg.target.spriteName = state ? "kkkkkkkk" : slot.bgBtnImg.hoverSprite;
			slot.bgBtnImg.target.enabled = state;
		}
	}

	//选中的格子 shows its hover look and stops reacting
	private void SetClickTitelBG(UIImageButton imgBtn, bool isShow)
	{
		imgBtn.target.spriteName = isShow ? "kkkkkkkk" : imgBtn.hoverSprite;
		imgBtn.enabled = isShow;
		imgBtn.target.enabled = !isShow;
	}

	private void ShowSaveMessage(ArchiveShowData oneSave)
	{
		taskTitleLa.text = string.Empty;
		taskMsgLa.text = string.Empty;
		//no thumbnails are written (no screen capture here): the picture stays hidden
		gamePhotoSp.transform.localScale = new Vector3(0.001f, 0.001f, 1);
		gamePhotoSp.mainTexture = null;
		if (oneSave == null)
		{
			sceneNameLa.text = Localization.Localize("SaveWindow-Area");
			gameTimeLa.text = Localization.Localize("SaveWindow-GameTime");
			gameSystemTimeLa.text = Localization.Localize("SaveWindow-SystemTime");
			return;
		}
		// NGUI colour tags: [ff0000] starts red and [-] ends it.
		sceneNameLa.text = Localization.Localize("SaveWindow-Area") + "[ff0000]" + MiniMapConfig.GetChinaSceneName(oneSave.sceneName) + "[-]";
		gameTimeLa.text = Localization.Localize("SaveWindow-GameTime") + "[ff0000]" + GetGameTime(oneSave.gameTime) + "[-]";
		gameSystemTimeLa.text = Localization.Localize("SaveWindow-SystemTime") + "[ff0000]" + oneSave.localTime.ToString() + "[-]";
		foreach (string str in oneSave.taskDes)
		{
			taskMsgLa.text = str;
		}
	}

	//时分秒, as ReadWindows shows it
	private string GetGameTime(float time)
	{
		int h = Mathf.FloorToInt(time / 3600f);
		int m = Mathf.FloorToInt(time / 60f % 60);
		// Example: 3725 seconds gives 1 hour, 2 minutes and 5 seconds; zero hours or minutes are
		// left out, but seconds are always shown.
		int s = Mathf.FloorToInt(time % 60);
		string date = string.Empty;
		if (h > 0)
			date += h + Localization.Localize("SaveWindow-Shi");
		if (m > 0)
			date += m + Localization.Localize("SaveWindow-Fen");
		return date + s + Localization.Localize("SaveWindow-Miao");
	}

	//title button 5 (the system entry) pressed while open
	private void SetGameTitleState(bool flg)
	{
		UIImageButton imgBtn = (UIImageButton)imgBtnList[(int)InputSetGameWindowType.Set];
		// A key missing from the Hashtable gives null, so the method then does nothing.
		if (imgBtn == null)
		{
			return;
		}
		// While the window is open the button is off and shows its pressed sprite; closing
		// restores the normal one.
		imgBtn.enabled = !flg;
		imgBtn.target.spriteName = flg ? imgBtn.pressedSprite : imgBtn.normalSprite;
		imgBtn.target.MakePixelPerfect();
	}
}
