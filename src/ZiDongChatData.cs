/*
 * Stores the auto-triggered bubble chat table as a Unity asset of OneChatData rows.
 */
using UnityEngine;
using System.Collections.Generic;

//自动触发的气泡聊天表
[System.Serializable]
public class ZiDongChatData : ScriptableObject
{
	[SerializeField]
	public List<OneChatData> allZiDongChatData = new List<OneChatData>();
}
