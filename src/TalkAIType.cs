// NPC自言自语的时机
public enum TalkAIType
{
	/// <summary>
	/// TalkAIData keys combine the NPC id with this member's name.
	/// </summary>
	None = 0,
	StandMoreThan = 1,
}
