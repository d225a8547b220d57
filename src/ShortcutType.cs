// 快捷栏格子的种类
public enum ShortcutType
{
	/// <summary>
	/// LoadArchive restores any saved type other than Item as a skill.
	/// </summary>
	Skill = 0,
	Item = 1,
}
