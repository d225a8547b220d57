// NPC表的一行
[System.Serializable]
public class NPCInfo
{
	/// <summary>
	/// Table key for the NPC row.
	/// </summary>
	public int nID;
	public string szName = string.Empty;
	public string szIcon = string.Empty;
	public string szModel = string.Empty;
	/// <summary>
	/// Normal unless the row gives another type.
	/// </summary>
	public NPCType eNPCType = NPCType.Normal;
	public SexType eSexType = SexType.None;
	/// <summary>
	/// Empty by default, so a row without equipment holds an empty array, not null.
	/// </summary>
	public int[] arrDefaultEquipID = new int[0];
	public int nDefaultWeapon;
	//商店出售的物品 (shop NPCs)
	public int[] arrShopItemID = new int[0];
}
