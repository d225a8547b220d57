using System.Collections.Generic;

// 背包存档: the saved stacks and the silver
[System.Serializable]
public class ItemArchive
{
	public List<OneItemArchive> itemList = new List<OneItemArchive>();
	public int nMoney;
}
