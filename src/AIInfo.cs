// AI表的一行, keyed by NPC id: how far it sees the player and how far it chases
[System.Serializable]
public class AIInfo
{
	public int nID;
	public float fViewRange;
	public float fChaseRange;
}
