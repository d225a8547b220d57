using UnityEngine;

//剧情人物动作表; read by the story code
[System.Serializable]
public class EffectData : ScriptableObject
{
}
