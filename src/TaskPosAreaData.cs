/*
 * Trigger area that starts its listed tasks when the major actor enters, unless a task is already
 * running or the scene is changing.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskPosAreaData : MonoBehaviour {
	
	[HideInInspector]
	public Vector3 pos;
	public List<string> taskid = new List<string>();
	public List<int> ChatIDLst = new List<int>();
	void Start()
	{
		pos = transform.position;    
	}
	void OnTriggerEnter(Collider col)
	{
		if(Main.taskMgr.taskStatus)
		{
			return;
		}

		Actor major = Main.actorMgr.GetMajor();
		if(major == null)
			return;
		if(col.gameObject != major.GetObject())
			return;
        if (Main.stateMgr.getCurrState() == GameStateManager.GameState.ChangeScene) return;	
		Main.taskMgr.StartTask(taskid);
        // taskStatus is read again after StartTask, so the chats start only when no task is
        // running after the tasks were started.
        if (ChatIDLst.Count > 0 && Main.taskMgr.taskStatus==false )
        {
            Main.chat.StarChat(ChatIDLst);
        }
	}
}
