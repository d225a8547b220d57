// 任务移动: walk to a point, or only turn
public enum MoveType
{
	Walk = 0,
	OnlyAngle = 1,
}
