// 装备部位: bag slot n is part n + 1; the names are compared as text in the tips
public enum BodyPart
{
	None = 0,
	WuQi = 1,
	GuaZhui = 2,
	HuJia = 3,
	XieZi = 4,
	YaoDai = 5,
	ZhiHuan = 6,
	ShiZhuang = 7,
	DoubleHandWuQi = 8,
	BodyPart_None = 100,
	BodyPart_Weapon = 101,
	BodyPart_Helmet = 102,
	BodyPart_Cloth = 103,
	BodyPart_Hand = 104,
	BodyPart_Necklace = 105,
	BodyPart_Ring = 106,
	BodyPart_Dump = 107,
}
