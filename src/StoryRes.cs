/*
 * Asset whose rows StoryResManager indexes by bigId_smallId to find talks.
 */
using UnityEngine;
using System.Collections.Generic;

//剧情播音表
[System.Serializable]
public class StoryRes : ScriptableObject
{
	[SerializeField]
	public List<OneStoryRes> allStoryRes = new List<OneStoryRes>();
}
