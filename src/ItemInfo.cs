using System.Text;

// 物品表的一行
[System.Serializable]
public class ItemInfo
{
	public int nID;
	public string szName = string.Empty;
	public string szIcon = string.Empty;
	public string szTips = string.Empty;
	public string szResource = string.Empty;
	public ItemType eType = ItemType.None;
	public BodyPart eBodyPart = BodyPart.None;
	public SexType eSexType = SexType.None;
	public int nActorID;
	public int nUseLevel;
	public int nCDTime;
	public int nBuyPrice;
	public int nMallPrice;
	public int nSkillID;
	public int nWuGongID;
	public int nNeiGongID;
	public int nRelive;
	public int[] arrBuffID = new int[0];
	public AttributeAddInfo[] arrAttribute = new AttributeAddInfo[0];

	//装备属性描述, one "name +value" line per attribute (the name from the text table); "" when there is none
	public string GetEquipAttributeInfo()
	{
		StringBuilder sb = new StringBuilder();
		foreach (AttributeAddInfo info in arrAttribute)
		{
			if (info == null || info.eAttrType == AttributeType.None)
			{
				continue;
			}
			if (sb.Length > 0)
			{
				sb.Append("\n");
			}
			sb.Append(Localization.Localize("ItemInfo-" + info.eAttrType));
			sb.Append(info.nAttrValue >= 0 ? " +" : " ");
			sb.Append(info.nAttrValue);
		}
		return sb.ToString();
	}

	//卖给商店的价格: half the silver price; mall items sell for nothing
	public int GetRealSellPrice(int shopNpcID)
	{
		if (nMallPrice > 0)
		{
			return 0;
		}
		return nBuyPrice / 2;
	}
}
