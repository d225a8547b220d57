using System.Collections.Generic;

// 场景镜头动画: the camera clips (Animations bundles) of a scene
[System.Serializable]
public class SceneCamAni
{
	public string sceneName = string.Empty;
	public List<string> CamAnis = new List<string>();
}
