// 新手提示的道具类型: which first-time tip an obtained item opens; None = no tip
public enum XinShouItemType
{
	None = 0,
	Equip,
	LingWuItem,
	WGSkillBook,
	NGSkillBook,
}
