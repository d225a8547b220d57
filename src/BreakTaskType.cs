// 剧情跳过状态: none and None are one value (no skip); Skip makes story nodes finish at once
public enum BreakTaskType
{
	None = 0,
	none = None,
	Skip = 1,
}
