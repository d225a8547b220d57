// 掉落表的一行, keyed by NPC id: money range and items with their chance in percent
[System.Serializable]
public class DropInfo
{
	public int nID;
	public int nMinMoney;
	public int nMaxMoney;
	public int[] arrItemID = new int[0];
	public int[] arrItemNum = new int[0];
	public int[] arrItemProba = new int[0];
}
