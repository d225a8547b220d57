using UnityEngine;

//场景配置 (SceneConfig/<scene>Config); its contents are read by the scene object generator
[System.Serializable]
public class ScenePackData : ScriptableObject
{
}
