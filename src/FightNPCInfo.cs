// 战斗NPC表的一行: base attributes, skills and inner powers of a fighting NPC
[System.Serializable]
public class FightNPCInfo
{
	public int nID;
	public AttributeAddInfo[] arrAttribute = new AttributeAddInfo[0];
	public int[] arrSkillID = new int[0];
	public int[] arrNeiGongID = new int[0];
}
