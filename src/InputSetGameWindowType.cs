//系统标题按钮: the index of the system (settings) button among the title buttons
public enum InputSetGameWindowType
{
	Set = 5
}
