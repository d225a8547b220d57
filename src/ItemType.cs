// 物品类型: the bag tab of an item is (int)eType - 1 (BagItemManage.GetItemType)
public enum ItemType
{
	None = 0,
	Equip = 1,
	Medicine = 2,
	Attribute = 3,
	AttackItem = 4,
	SkillBook = 5,
	SpecialItem = 6,
	Clothing = 7,
	RealizeSkill = 8,
	RealItem = 9,
}
