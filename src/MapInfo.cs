// 区域地图表的一行: the area map of a scene opens while item nKeyID is held
[System.Serializable]
public class MapInfo
{
	public string szSceneName = string.Empty;
	public int nKeyID;
}
