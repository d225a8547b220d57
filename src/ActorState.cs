// 角色状态
public enum ActorState
{
	/// <summary>
	/// StandBy is 0, so an unset ActorState field reads as StandBy.
	/// </summary>
	StandBy = 0,
	AlartStand = 1,
	Move = 2,
	Jump = 3,
	Dead = 4,
}
