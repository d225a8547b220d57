/*
 * Unity asset holding the bubble chat rows that a click starts.
 */
using UnityEngine;
using System.Collections.Generic;

//点击触发的气泡聊天表
[System.Serializable]
public class ClickChatData : ScriptableObject
{
	[SerializeField]
	public List<OneChatData> allClickChatData = new List<OneChatData>();
}
