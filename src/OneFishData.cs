// 钓鱼表的一行: item itemId is caught with proba percent
[System.Serializable]
public class OneFishData
{
	public int itemId;
	public int proba;
}
