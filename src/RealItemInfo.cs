// 实物道具: a prize from the server, with its name and count
public class RealItemInfo
{
	public int nID;
	public int nNum;
	public string strName = string.Empty;
}
