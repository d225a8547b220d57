// 界面刷新的种类: All redraws the attribute window and the whole HUD, HeroInfo the HUD panels,
// SkillCDTime the cooldown mask of one bar entry, TeamFlag the mini map
public enum UIUpdateDataType
{
	All = 0,
	HeroInfo = 1,
	SkillCDTime = 2,
	TeamFlag = 3,
}
