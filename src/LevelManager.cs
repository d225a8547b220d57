using UnityEngine;

/// <summary>
/// 关卡管理: the puzzle of the loaded scene (LuoYingZhen, WuXianChi, langXieshan) is set up on
/// scene entry and updated each frame.
/// </summary>
public class LevelManager
{
	public luoYingZhen LYZ = new luoYingZhen();
	public WuXianChi WXC = new WuXianChi();
	public LangXieShan LXS = new LangXieShan();
	private string curLevel = string.Empty;

	public void EnterScene()
	{
		curLevel = Application.loadedLevelName;
		if (curLevel == "LuoYingZhen")
		{
			LYZ.Init();
		}
		else if (curLevel == "WuXianChi")
		{
			WXC.Init();
		}
	}

	public void Update()
	{
		if (curLevel != Application.loadedLevelName)
		{
			return;
		}
		if (curLevel == "LuoYingZhen")
		{
			LYZ.Update();
		}
		else if (curLevel == "WuXianChi")
		{
			WXC.Update();
		}
	}
}
