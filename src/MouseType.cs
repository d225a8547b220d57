// 鼠标样式; the value indexes the cursor images (Other/Cursors)
public enum MouseType
{
	Default = 0,
	TuoDong = 1,
	TuoDongZhong = 2,
	XuanZhuan = 3,
	XuanZhuanZhong = 4,
}
