using System.Collections.Generic;

// 场景角色表的一行: character bundles kept loaded in a scene
[System.Serializable]
public class SceneOptData
{
	public string sceneName = string.Empty;
	public List<string> roles = new List<string>();
}
