// 背包中的一组道具: one stack per item id; itemInfo is null for prize (RealItem) entries
public class Item
{
	public int nID;
	public int nNum;
	public string strName = string.Empty;
	public string strIcon = string.Empty;
	public ItemType eType = ItemType.None;
	public ItemInfo itemInfo;
	//可以再次使用的时间 (game time)
	public float fCanUseTime;

	public void Add(int i_nNum)
	{
		nNum = nNum + i_nNum;
	}

	// Prize items are not saved: the server list rebuilds them
	public bool CreateArchive(OneItemArchive i_archive)
	{
		if (itemInfo == null)
		{
			return false;
		}
		i_archive.nID = nID;
		i_archive.nNum = nNum;
		return true;
	}

	// false when the id is no longer in the item table
	public bool LoadArchive(OneItemArchive i_archive)
	{
		itemInfo = Main.dataMgr.itemData.GetItemInfo(i_archive.nID);
		if (itemInfo == null)
		{
			return false;
		}
		nID = itemInfo.nID;
		nNum = i_archive.nNum;
		strName = itemInfo.szName;
		strIcon = itemInfo.szIcon;
		eType = itemInfo.eType;
		return true;
	}
}
