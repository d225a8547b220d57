using System;

//队伍存档: one party member (the hero first): id, where it stands and what it wears
[Serializable]
public class PartyArchive
{
	public int id;
	public MoveArchive move;
	public EquipArchive equip;
}
