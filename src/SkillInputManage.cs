using UnityEngine;

/// <summary>
/// Input window of the martial-arts panel; one static instance. While it is shown the panel
/// hotkeys are ignored.
/// </summary>
public class SkillInputManage : MonoBehaviour
{
	private static SkillInputManage thisObj;

	void Awake()
	{
		thisObj = this;
		gameObject.SetActive(false);
	}

	public static bool IsOpenSkillInputWnd()
	{
		return thisObj != null && thisObj.gameObject.activeSelf;
	}
}
