// 快捷栏的一格: a learned move or a bag item (the bag's own entry, so its count follows the bag)
public class ShortcutItem
{
	public bool bUsed = false;
	public ShortcutType eType = ShortcutType.Skill;
	public Item item = null;
	public SkillStatus skillStatus = null;
	public bool bSetRightClick = false;

	public void Clear()
	{
		bUsed = false;
		item = null;
		skillStatus = null;
		bSetRightClick = false;
	}
}
