// 关卡状态: not yet solved, or solved
public enum LevelState
{
	undone,
	finish,
}
