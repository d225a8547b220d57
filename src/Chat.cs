using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 气泡聊天: NPC speech bubbles from the chat rows (ChatDataManager); one bubble per chat and per
/// NPC at a time. A bubble removes itself through delChatBox when its lines are done.
/// </summary>
public class Chat
{
	//chat id -> NpcTalkAutoWindowTest
	private Hashtable chatBoxs = new Hashtable();
	//chat id -> Actor speaking it
	private Hashtable chatActors = new Hashtable();

	/// <summary>
	/// Starts every chat of the list whose NPC is in the scene and not already speaking.
	/// </summary>
	public void StarChat(List<int> ids)
	{
		foreach (int id in ids)
		{
			Actor act = GetChatActor(id);
			if (act == null)
			{
				continue;
			}
			OneChatData data = ChatDataManager.GetChat(id);
			GameObject wnd = (GameObject)Object.Instantiate(Resources.Load("UIResource/Prefabs/FightUIPrefab/NpcTalkAutoWindow"));
			wnd.transform.parent = Main.uiMgr.windowpanel.transform;
			wnd.transform.localScale = Vector3.one;
			NpcTalkAutoWindowTest box = wnd.GetComponent<NpcTalkAutoWindowTest>();
			box.Create3DWindow(act);
			box.StartChat(id, data.npcId, data.dialogueId, data.ani, data.changeDir);
			chatBoxs[id] = box;
			chatActors[id] = act;
		}
	}

	/// <summary>
	/// True when StarChat would start one of these chats now.
	/// </summary>
	public bool CheckChat(List<int> ids)
	{
		foreach (int id in ids)
		{
			if (GetChatActor(id) != null)
			{
				return true;
			}
		}
		return false;
	}

	private Actor GetChatActor(int id)
	{
		OneChatData data = ChatDataManager.GetChat(id);
		if (data == null || chatBoxs.Contains(id) || ChatDataManager.GetDialogue(data.dialogueId) == null)
		{
			return null;
		}
		foreach (int chatId in chatBoxs.Keys)
		{
			if (ChatDataManager.GetChat(chatId).npcId == data.npcId)
			{
				return null;
			}
		}
		ArrayList actors = Main.actorMgr.GetTaskActorsFromID(data.npcId);
		return actors.Count > 0 ? (Actor)actors[0] : null;
	}

	public void delChatBox(int id)
	{
		NpcTalkAutoWindowTest box = (NpcTalkAutoWindowTest)chatBoxs[id];
		chatBoxs.Remove(id);
		chatActors.Remove(id);
		if (box != null)
		{
			Object.Destroy(box.gameObject);
		}
	}

	/// <summary>
	/// A bubble whose NPC has been hidden or removed goes with it.
	/// </summary>
	public void Update()
	{
		foreach (int id in new ArrayList(chatActors.Keys))
		{
			GameObject obj = ((Actor)chatActors[id]).GetObject();
			if (obj == null || !obj.activeSelf)
			{
				delChatBox(id);
			}
		}
	}

	/// <summary>
	/// Bubbles of the last scene are dropped.
	/// </summary>
	public void EnterScene()
	{
		foreach (int id in new ArrayList(chatBoxs.Keys))
		{
			delChatBox(id);
		}
	}
}
