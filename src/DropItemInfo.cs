// 掉落包中的一种道具
public class DropItemInfo
{
	public int nItemID;
	/// <summary>
	/// Copied from the row's arrItemNum and given whole on pickup.
	/// </summary>
	public int nNum;
}
