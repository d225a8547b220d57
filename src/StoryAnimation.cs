/*
 * Serialized asset holding the list of story scene camera animations.
 */
using UnityEngine;
using System.Collections.Generic;

//剧情镜头动画表
[System.Serializable]
public class StoryAnimation : ScriptableObject
{
	[SerializeField]
	public List<SceneCamAni> SceneCameraAnis = new List<SceneCamAni>();
}
