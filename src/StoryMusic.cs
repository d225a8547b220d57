using UnityEngine;

//剧情音乐表; read by the audio code
[System.Serializable]
public class StoryMusic : ScriptableObject
{
}
