/*
 * Unity asset holding the dialogue rows that ChatDataManager.initDialogue indexes by id.
 */
using UnityEngine;
using System.Collections.Generic;

//对话表
[System.Serializable]
public class DialogueData : ScriptableObject
{
	[SerializeField]
	public List<OneDialogueInfo> allDialogue = new List<OneDialogueInfo>();
}
