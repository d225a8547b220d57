// 对话框状态
public enum TalkWindowType
{
	/// <summary>
	/// none is the default value of an unset field of this type.
	/// </summary>
	none,
	talk,
	option,
}
