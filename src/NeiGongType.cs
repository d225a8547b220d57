// 内功属性; the names are compared as text in the tips
public enum NeiGongType
{
	None = 0,
	YinXing = 1,
	YangXing = 2,
	DuXing = 3,
	HunYuan = 4,
}
