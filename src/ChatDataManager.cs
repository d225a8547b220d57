using System.Collections;
using System.Collections.Generic;

//气泡聊天和对话数据
public static class ChatDataManager
{
	static Hashtable htChat = new Hashtable();
	static Hashtable htDialogue = new Hashtable();

	// Called once per trigger table; the rows add up (a repeated id replaces the row)
	public static void InitChatData(List<OneChatData> chats)
	{
		foreach (OneChatData chat in chats)
		{
			htChat[chat.id] = chat;
		}
	}

	public static void initDialogue(DialogueData data)
	{
		htDialogue.Clear();
		foreach (OneDialogueInfo info in data.allDialogue)
		{
			htDialogue.Add(info.id, info);
		}
	}

	// null for an unknown id
	public static OneChatData GetChat(int chatId)
	{
		return (OneChatData)htChat[chatId];
	}

	// null for an unknown id
	public static OneDialogueInfo GetDialogue(int dialogueId)
	{
		return (OneDialogueInfo)htDialogue[dialogueId];
	}
}
