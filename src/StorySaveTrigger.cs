using UnityEngine;
using System.Collections.Generic;

//自动存档触发表: reaching a listed task part saves into slot 0 (ArchiveManager.AutoSave)
[System.Serializable]
public class StorySaveTrigger : ScriptableObject
{
	[SerializeField]
	public List<OneSaveTrigger> allSaveTrigger = new List<OneSaveTrigger>();
}
