// 招式界面数据: icon, tip and state text of one move as the martial-arts window shows it
public class SkillUIData
{
	public string zsIcon = string.Empty;
	public string zsTip = string.Empty;
	public string zsState = string.Empty;
}
