/*
 * Queues text popups per scene object and plays them one at a time, 0.5 seconds apart.
 * CreateCloneNum appends "msg|color" to the object's queue, keyed by instance id. Update takes the
 * next entry when the timer runs out and calls PlayTween, which clones cloneObj above the object.
 * Each clone chains three tweens through finish callbacks: it scales up, rises 100 units and fades
 * out, then it is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class LabelTweenManage : MonoBehaviour 
{
	private Camera mainCamera;
	private Camera guiCamera;

	private List<XueTiaoNpc> xtLst = new List<XueTiaoNpc>();

	public GameObject cloneObj;

	public void PlayTween(GameObject go,string msg,string colorStr = "ffffff")
	{
		guiCamera = FightUIInterface.getTipCamera;
		mainCamera = Main.cameraMgr.GetMainCamera();
		
		GameObject clone = (GameObject)GameObject.Instantiate(cloneObj);
		clone.transform.parent = this.transform;
		clone.transform.localPosition = Vector3.zero;
		clone.transform.localEulerAngles = Vector3.zero;
		clone.transform.localScale = new Vector3(1,1,1);
		
		UILabel lb = clone.transform.Find("Label").GetComponent<UILabel>();
		// Colour markup wraps the text, for example "[ff00ff]+600[-]".
		lb.text = "[" + colorStr + "]" + msg +"[-]";
		
		
		Vector3 v = new Vector3();
		v.x = go.transform.position.x;
		v.y = go.transform.position.y + 2.0f;
		v.z = go.transform.position.z;

		// Projects a point 2 units above the object from the main camera's view into the tip
		// camera's world space.
		Vector3 uiCameraVector3 =  mainCamera.WorldToViewportPoint ( v);
        uiCameraVector3 = guiCamera.ViewportToWorldPoint(uiCameraVector3);
		clone.transform.position = uiCameraVector3;

		TweenPosition tp = clone.GetComponent<TweenPosition>();
		// from and to are equal, so the position tween holds the clone still until
		// ScaleTweenFinish gives it a real path.
		tp.from = clone.transform.localPosition ;
		tp.to = clone.transform.localPosition ;

		TweenScale ts = clone.GetComponent<TweenScale>();
		ts.eventReceiver = this.gameObject;
		ts.callWhenFinished = "ScaleTweenFinish";
		ts.from = new Vector3(0.0001f,0.0001f,0.0001f) ;
		ts.to = new Vector3 (1,1,1);
		ts.Play(true);
		ts.Reset();
	}

	public void CreateCloneNum(GameObject go ,string msg,string colorStr = "ffffff")
	{
		if(go==null)
		{
			return ;
		}
		int id = go.GetInstanceID();

		XueTiaoNpc xtNp = findXueTiaoNpc(id);
		// A "|" inside msg splits early in Update: the text before it becomes the label, and the
		// next piece becomes the colour.
		msg = msg + "|" + colorStr;
		if(xtNp==null)
		{
			XueTiaoNpc newXtNp = new XueTiaoNpc();
			newXtNp.id = id;
			newXtNp.npcObj = go;
			newXtNp.msgLst.Add(msg);
			// A curTime of 0 lets the first message play on the next Update.
			newXtNp.curTime = 0;
			xtLst.Add(newXtNp);
		}
		else
		{
			xtNp.msgLst.Add(msg);
		}

	}

	void ScaleTweenFinish(TweenScale scaleTween)
	{
		TweenPosition tp = scaleTween.GetComponent<TweenPosition>();
		tp.eventReceiver = this.gameObject;
		tp.callWhenFinished = "PositionTweenFinish";
		tp.from = scaleTween.transform.localPosition;
		// Rises 100 local units from where the scale tween left the clone.
		tp.to = new Vector3(scaleTween.transform.localPosition.x,
		                    scaleTween.transform.localPosition.y+100,
		                    scaleTween.transform.localPosition.z);
		tp.Play(true);
		tp.Reset();
	}
	void PositionTweenFinish(TweenPosition tween)
	{
		TweenAlpha ta = tween.GetComponent<TweenAlpha>();
		ta.from = 1.0f;
		ta.to = 0.0001f ;
		ta.eventReceiver = this.gameObject;
		ta.callWhenFinished = "AlphaTweenFinish";
		ta.Play(true);
		ta.Reset();
	}
	void AlphaTweenFinish(TweenAlpha tween)
	{
		Destroy(tween.gameObject) ;
	}
	
	public void Test1()
	{
		// Random.Range with ints gives 500 to 998.
		CreateCloneNum(Main.actorMgr.GetCurControlActor().GetObject(),"+"+Random.Range(500,999) + Localization.Localize("LabelTweenManage-EXP"),"ff00ff");
	}
	
	public void Test2()
	{
		CreateCloneNum(Main.actorMgr.GetCurControlActor().GetObject(), Localization.Localize("LabelTweenManage-LevelUpTo") + Random.Range(10,80) + Localization.Localize("LabelTweenManage-Level"),"00ffff");
	}

	void Update()
	{
		// A destroyed unit's queue goes with it.
		xtLst.RemoveAll(item => item.npcObj == null);
		foreach (var item in xtLst) 
		{
			item.curTime -= Time.deltaTime;
			// Entries whose queues are empty stay in the list until their object is destroyed.
			if(item.curTime<=0 && item.msgLst.Count>0)
			{
				item.curTime=0.5f; // 0.5秒处理下一个xuetiao 消息提示
				string[] tpMsg = item.msgLst[0].Split('|');
				PlayTween(item.npcObj,tpMsg[0],tpMsg[1]);
				item.msgLst.RemoveAt(0);
			}
		}
	}

	private XueTiaoNpc findXueTiaoNpc(int id)
	{
		foreach (var item in xtLst) 
		{
			if(item.id == id)
			{
				return item;
			}
		}
		return null;
	}
}

public class XueTiaoNpc
{
	public GameObject npcObj;
	public List<string> msgLst = new List<string>();
	public float curTime;
	/// <summary>
	/// Holds one object's queue: messages wait in msgLst while curTime counts down to the next one.
	/// </summary>
	public int id = -1;
}
