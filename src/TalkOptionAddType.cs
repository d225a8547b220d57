// 选项类型: normal options, or joinTeam which only changes favorability
public enum TalkOptionAddType
{
	normal = 0,
	joinTeam = 1,
}
