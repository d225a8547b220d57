// 背包中一组道具的存档: item id and stack count
[System.Serializable]
public class OneItemArchive
{
	public int nID;
	public int nNum;
}
