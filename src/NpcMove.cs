using UnityEngine;

// 任务节点里的NPC移动; Pos zero = only turn, Angle zero = keep the facing
[System.Serializable]
public class NpcMove
{
	public string Npcid = string.Empty;
	public Vector3 Pos;
	public Vector3 Angle;
}
