// 战斗结束条件: kept in TaskSaveData, times counts down in place
[System.Serializable]
public class FightCondition
{
	public Endfight type;
	public string troopid = string.Empty;
	public string npcIds = string.Empty;
	public string npcId = string.Empty;
	public int blood;
	public float times;
	public string ntid = string.Empty;
	public bool succeedLevel;
}
