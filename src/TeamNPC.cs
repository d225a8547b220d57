// 队伍成员: nCount NPCs of id nNPCID
[System.Serializable]
public class TeamNPC
{
	public int nNPCID;
	public int nCount;
}
