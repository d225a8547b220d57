// 气泡聊天表的一行 (click, auto and range triggers): ani "no" = none, changeDir "y" = face the player first
[System.Serializable]
public class OneChatData
{
	public int id;
	public int npcId;
	public int dialogueId;
	public string ani = "no";
	public string changeDir = string.Empty;
}
