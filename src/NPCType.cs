// NPC种类: what a click on the NPC does
public enum NPCType
{
	Normal = 0,
	Fight = 1,
	Shop = 2,
	TieJiang = 3,
	CaiFeng = 4,
	ShouShi = 5,
	YaoDian = 6,
	ZaHuo = 7,
}
