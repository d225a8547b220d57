// 战斗结束条件: None = kill the troop/NPCs, blood = HP below a percent, time = countdown, level = the level is passed
public enum Endfight
{
	None,
	blood,
	time,
	level,
}
