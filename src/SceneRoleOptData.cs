/*
 * Asset holding a serialized list of SceneOptData rows.
 */
using UnityEngine;
using System.Collections.Generic;

//场景角色表
[System.Serializable]
public class SceneRoleOptData : ScriptableObject
{
	[SerializeField]
	public List<SceneOptData> allSceneOptData = new List<SceneOptData>();
}
