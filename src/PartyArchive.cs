using System;
using System.Collections;
using System.Collections.Generic;

//队伍存档: one party member (the hero first): id, where it stands, what it wears, its attributes,
//what it has learned and its shortcut bar
[Serializable]
public class PartyArchive
{
	public int id;
	public MoveArchive move;
	public EquipArchive equip;
	//AttributeController: AttributeType -> base value (level and skill points among them)
	public int nExp;
	public int nHP;
	public int nMP;
	public Hashtable htBaseAttr = new Hashtable();
	//SkillController: moves in learning order with their levels, the passive ones switched on
	public List<int> arrSkillID = new List<int>();
	public List<int> arrSkillLevel = new List<int>();
	public List<int> arrActiveSkillID = new List<int>();
	public List<int> arrWuGongID = new List<int>();
	public List<int> arrNeiGongID = new List<int>();
	public int nCurNeiGongID;
	//BuffController: the lasting buffs (equipment, inner power)
	public List<int> arrBuffID = new List<int>();
	//ShortcutController: per slot the move or item id (0 empty), and the slot bound to the right button (-1 none)
	public List<ShortcutType> arrShortcutType = new List<ShortcutType>();
	public List<int> arrShortcutID = new List<int>();
	public int nRightClickIndex = -1;
}
