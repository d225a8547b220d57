/*
 * Asset that holds the range-triggered chat rows as a plain list, with no lookup.
 */
using UnityEngine;
using System.Collections.Generic;

//范围触发的气泡聊天表
[System.Serializable]
public class RangChatData : ScriptableObject
{
	[SerializeField]
	public List<OneChatData> allRangChatData = new List<OneChatData>();
}
