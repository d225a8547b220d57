/// <summary>
/// 技能界面刷新: after a move was used from the bar (a passive switched, a cooldown started) the
/// martial-arts window, if open, and the HUD are redrawn.
/// </summary>
public class SkillManage
{
	public static void FlushSkillMian(int skillID)
	{
		if (FightUIInterface.uiInterface != null && FightUIInterface.uiInterface.wuGongWindow != null
			&& FightUIInterface.uiInterface.wuGongWindow.gameObject.activeSelf)
		{
			FightUIInterface.uiInterface.wuGongWindow.wugongObj.Display(true);
		}
		Main.bUpdateUI = true;
	}
}
