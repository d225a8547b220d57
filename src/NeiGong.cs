// 已学的内功: the table row and its level
public class NeiGong
{
	public int nLevel = 1;
	public NeiGongInfo neiGongInfo;

	public NeiGong(NeiGongInfo i_info)
	{
		neiGongInfo = i_info;
	}
}
