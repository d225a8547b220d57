using UnityEngine;

//自动存档触发表; read by the save code
[System.Serializable]
public class StorySaveTrigger : ScriptableObject
{
}
