// 阵营: Neutral actors are no one's enemy; AbsoluteNeutral ones are never targeted either
public enum TeamFlag
{
	Neutral = 0,
	Player = 1,
	Enemy = 2,
	AbsoluteNeutral = 3,
}
