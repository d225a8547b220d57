using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//自言自语表
[System.Serializable]
public class TalkAIData : ScriptableObject
{
	[SerializeField]
	public List<TalkAIInfo> allTalkAIInfo = new List<TalkAIInfo>();
	Hashtable htTalk = new Hashtable();

	// one row per NPC and occasion
	public void Init()
	{
		htTalk.Clear();
		foreach (TalkAIInfo info in allTalkAIInfo)
		{
			htTalk.Add(info.nNPCID + "_" + info.eType, info);
		}
	}

	// null when the NPC says nothing then
	public TalkAIInfo GetTalkAIInfo(int npcID, TalkAIType eType)
	{
		return (TalkAIInfo)htTalk[npcID + "_" + eType];
	}
}
