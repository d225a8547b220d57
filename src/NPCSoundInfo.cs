// NPC音效表的一行
[System.Serializable]
public class NPCSoundInfo
{
	/// <summary>
	/// Key in NPCSoundData.Init; each row needs a different value.
	/// </summary>
	public int nID;
}
