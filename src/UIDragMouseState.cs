// 道具图标的鼠标状态: MouseDefault must stay first, it is the unset static's value
public enum UIDragMouseState
{
	MouseDefault = 0,
	MouseRollOver,
	MouseRollOut,
	MouseDrag,
	MouseUp,
}
