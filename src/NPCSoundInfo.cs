// NPC音效表的一行: Sound bundle names, "" = silent
[System.Serializable]
public class NPCSoundInfo
{
	public int nID;
	public string szAttackSound = string.Empty;
	public string szHurtSound = string.Empty;
	public string szDeathSound = string.Empty;
}
