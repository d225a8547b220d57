// 招式类型
public enum SkillType
{
	Initiative = 0,
	/// <summary>
	/// Passive moves are switched on or off through SkillStatus.bActive.
	/// </summary>
	Passive = 1,
}
