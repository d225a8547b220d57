using UnityEngine;

// 任务节点里的NPC初始位置; id "" = unused row
[System.Serializable]
public class NpcInit
{
	public string id = string.Empty;
	public Vector3 Pos;
	public Vector3 Angle;
}
