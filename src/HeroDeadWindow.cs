/*
 * Shows the death screen. It grays the scene through a color-correction component on the main
 * camera, switches the game state and reveals three image buttons: continue, revive or return to
 * the main menu. InitAwake indexes the buttons by the number at the end of their names and records
 * their starting positions. Close restores those positions and hides everything, and RoleReLife
 * restores color and the running state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using KGUI;
using KGUI.Element;

/// <summary>
/// 英雄死亡界面窗口类.
/// </summary>
public class HeroDeadWindow : MonoBehaviour
{
	#region Filed definition

	private ColorCorrectionCurves sceneColor;
	private BoxCollider deadBox;

	#endregion
	#region Public methods

	public void InitAwake()
	{
		transform.localPosition = new Vector3(0f, 140f, 0f);
		deadBox = transform.Find("TitleSprite").gameObject.AddComponent<BoxCollider>();
		var gridObj = this.transform.Find("DeadGrid");
		for(int snum = 0;snum < gridObj.childCount;snum ++)
		{
			var child = gridObj.GetChild(snum);
			// Drops the 12-character prefix, so "Image Button2" yields key 2; the same keys are
			// looked up later by Close and OnHoverBtn.
			int index = int.Parse(child.name.Substring(12,child.name.Length - 12));
			btnList.Add(index,child);

			var listener = UIEventListener.Get(child.gameObject);
			listener.onClick += OnClickEvent;
			oldPosList.Add(index,child.localPosition);
		}

		Close();
	}

	public void Display(bool state = false)
	{
		// Sized 100 units beyond the screen in each axis so the collider covers the whole screen
		// at any resolution.
		deadBox.size = new Vector3(Screen.width + 100, Screen.height + 100, 1);
		FightUIInterface.StaticSetGameState(GameState.DEADWINDOW);
		this.gameObject.SetActive(true);
		GameObject parentui = Main.cameraMgr.GetMainCamera().gameObject;
		sceneColor = parentui.GetComponent<ColorCorrectionCurves>();
		if(sceneColor == null)
		{
			sceneColor = parentui.AddComponent<ColorCorrectionCurves>();
			sceneColor.enabled = true;
			// Saturation 0 renders the camera in grayscale until RoleReLife sets it back to 1.
			sceneColor.saturation = .0f;
		}else
		{
			sceneColor.saturation = .0f;
			sceneColor.enabled = true;
		}
		if(state) 
		{
			SetButtonListActive(true);
			StartCoroutine(InitImageButton());
		}
		else 
		{
			// Buttons appear after 1 s; if Close deactivates this object while the coroutine is
			// still waiting, the coroutine stops.
			StartCoroutine(DelayOpenButton(1f));
		}
	}

	IEnumerator DelayOpenButton(float delay) 
	{
		yield return new WaitForSeconds(delay);
		SetButtonListActive(true);
		StartCoroutine(InitImageButton());
	}

	public void RoleReLife()
	{
		if(sceneColor != null)
		{
			sceneColor.saturation = 1f;
		}
		FightUIInterface.StaticSetGameState(GameState.RUNNING);
		Close();
	}

	private void OnClickEvent(GameObject go)
	{
		switch(go.name)
		{
			case "Image Button0":
				Display();
				FightUIInterface.uiInterface.RoleDeadOpenReadGame();
				break;
			case "Image Button1":
				Main.itemMgr.Relive();
				break;
			case "Image Button2":
				Close();
				FightUIInterface.StaticSetGameState(GameState.RUNNING);
				BackStartGameMain();
				break;
		}
	}

	/// <summary>
	/// 英雄死亡界面→跳转到网上商店界面
	/// </summary>
	public void GoToNetShop()
	{
		Display();
		PopUpWindowManage.popObj.OpenNetShop(Localization.Localize("HeroDeadWindow-GoToNetShop"));	
	}

	public void Close()
	{
		// Indexes run from 0 to Count-1, so the button keys must be contiguous from 0; this loop
		// also undoes any hover offset.
		for(int snum = 0;snum < oldPosList.Count;snum ++)
		{
			Vector3 olpos = (Vector3)oldPosList[snum];
			Transform trans = (Transform)btnList[snum];
			trans.localPosition = olpos;
		}
		this.gameObject.SetActive(false);
		SetButtonListActive(false);
	}

	private void OnHoverBtn(GameObject go,bool state) 
	{
		int index = int.Parse(go.name.Substring(12,go.name.Length - 12));
		var oldpos = (Vector3)oldPosList[index];
		if(state)
		{
			// While hovered, the button shifts 40 units left of its stored position.
			go.transform.localPosition = new Vector3()
			{
				x = oldpos.x -40,
				y = oldpos.y,
				z = oldpos.z
			};
		}else 
		{
			go.transform.localPosition = oldpos;
		}
	}

	#endregion

	#region Private methods
	private IEnumerator InitImageButton()
	{
		// Waits until the end of the frame so the resize runs after the buttons were activated in
		// this frame.
		yield return new WaitForEndOfFrame();
		for(int snum = 0;snum < btnList.Count;snum ++)
		{
			Transform mTrans = (Transform)btnList[snum];
			var imgBtns = mTrans.GetComponents<UIImageButton>();
			foreach(var imgBtn in imgBtns) 
			{
				imgBtn.target.MakePixelPerfect();
			}
		}
	}

	/// <summary>
	/// 设置按钮显示状态
	/// </summary>
	private void SetButtonListActive(bool show)
	{
		foreach(DictionaryEntry entry in btnList) 
		{
			Transform trans = (Transform)entry.Value;
			trans.gameObject.SetActive(show);
		}
	}

	public void BackStartGameMain()
	{
		Main.sceneMgr.LoadMainMenu(false);
	}

	#endregion
	#region Other way

	private Hashtable btnList = new Hashtable();
	private Hashtable oldPosList = new Hashtable();

	#endregion
}
