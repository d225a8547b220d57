// Buff表的一行; szIcon "" = not shown, fTime in seconds
[System.Serializable]
public class BuffInfo
{
	public int nID;
	public string szName = string.Empty;
	public string szIcon = string.Empty;
	public string szTips = string.Empty;
	public float fTime;
	public AttributeAddInfo[] arrAttribute = new AttributeAddInfo[0];
}
