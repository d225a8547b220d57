using UnityEngine;
using System.Collections.Generic;

//网络聊天: the world chat panel; typed lines go to the chat server, relayed lines and announcements show here
public class ChatManage : MonoBehaviour
{
	//显示的最多行数
	public int maxLines = 20;
	UIInput chatInput;
	UILabel chatLabel;
	GameObject chatWindow;
	List<string> lines = new List<string>();
	bool bWasSelected = false;

	public void InitAwake()
	{
		chatWindow = transform.FindChild("ChatWindow").gameObject;
		chatInput = transform.FindChild("ChatWindow/ChatInput").GetComponent<UIInput>();
		chatLabel = transform.FindChild("ChatWindow/ChatLabel").GetComponent<UILabel>();
		UIEventListener.Get(transform.FindChild("ChatWindow/SendButton").gameObject).onClick = OnSendClick;
	}

	void OnSendClick(GameObject go)
	{
		string msg = chatInput.text.Trim();
		if (msg == string.Empty)
		{
			return;
		}
		Main.netMgr.SendChatMessage(msg);
		chatInput.text = string.Empty;
	}

	//Enter ends the input and sends the line
	void LateUpdate()
	{
		string typed = Input.inputString;
		if (bWasSelected && !chatInput.selected && (typed.IndexOf('\r') >= 0 || typed.IndexOf('\n') >= 0))
		{
			OnSendClick(null);
		}
		bWasSelected = chatInput.selected;
	}

	//输入框是否在输入 (快捷键在输入时无效)
	public bool GetTextSelected()
	{
		return chatInput.selected;
	}

	public void SetTextSelected(bool selected)
	{
		chatInput.selected = selected;
	}

	//colorType 99: 公告 and prizes, in yellow without a name
	public void GetServerChatMessage(string userName, string msg, int colorType)
	{
		string line;
		if (colorType == 99)
		{
			line = "[ffff00]" + msg + "[-]";
		}
		else
		{
			line = "[00ff00]" + userName + "[-]: " + msg;
		}
		lines.Add(line);
		if (lines.Count > maxLines)
		{
			lines.RemoveAt(0);
		}
		chatLabel.text = string.Join("\n", lines.ToArray());
	}

	public void OpenAndClose()
	{
		chatWindow.SetActive(!chatWindow.activeSelf);
		if (!chatWindow.activeSelf)
		{
			chatInput.selected = false;
		}
	}
}
