// 开关: spelled open/close, callers compare ToString() with "open"
public enum SwitchType
{
	open,
	close,
}
