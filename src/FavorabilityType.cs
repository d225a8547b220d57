// 好感对象; the order is fixed (GameCheatWindow indexes the values 1..8)
public enum FavorabilityType
{
	None = 0,
	YeLvQing = 1,
	XiaWeiXue = 2,
	WenSiJiu = 3,
	ZhaoHeXian = 4,
	YangBuFan = 5,
	ZhuHeZhi = 6,
	ZhuZhanZhi = 7,
	LangDangZhi = 8,
}
