/*
 * Saves tutorial progress: a hashtable of the prompts already shown, and flags for first-time
 * events and passed tips.
 */
using System;
using System.Collections;

//新手引导存档: the prompts shown and the first-time flags
[Serializable]
public class XinShouArchive
{
	/// <summary>
	/// Not initialized here, so it stays null until something assigns it.
	/// </summary>
	public Hashtable saveShowStage;
	public bool isFirstLevelUp;
	public bool isFirstLearnZhaoShi;
	public bool isFirstGetLingWuItem;
	public bool isFirstGetSkillBook;
	public bool isFirstGetNewArm;
	public bool isFirstLearnNeiGong;
	public bool isPassGetNewArm;
	public bool isPassGetSkillBook;
	public bool isPassGetLingWuItem;
	public bool isFirstNeiGongBook;
	public bool isPassGetNeiGongBook;
}
