// 自言自语表的一行: what an NPC says on an occasion (text key)
[System.Serializable]
public class TalkAIInfo
{
	public int nNPCID;
	public TalkAIType eType = TalkAIType.None;
	public string szText = string.Empty;
}
