// 移动方式; None = keep the current walk/run choice
public enum ActorMoveType
{
	None = 0,
	Walk = 1,
	Run = 2,
}
