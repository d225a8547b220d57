using System.Collections.Generic;

// 装备存档: the item ids an actor wears
[System.Serializable]
public class EquipArchive
{
	public List<int> arrEquipList = new List<int>();
}
