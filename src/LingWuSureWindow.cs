/*
 * Static popup asking the player to confirm spending an item to learn or raise a skill. Awake
 * stores the single instance and its child widgets in static fields and hides it, and the static
 * open, query and close calls then act on those fields, so none of them may run before Awake.
 */
using UnityEngine;

public class LingWuSureWindow : MonoBehaviour {
	private static GameObject skillObj;
	private static UISprite itemSp;
	private static UISprite skillSp;
    private static BoxCollider myBox;
	public static int itemID;
    private bool isInit = false;
	private static LingWuSureWindow thisObj;
	
	void Awake(){
		thisObj = this;
		itemSp = transform.FindChild("ItemIconUI/ItemSprite").GetComponent<UISprite>();
		
		skillSp = transform.FindChild("SkillIconUI/SkillSprite").GetComponent<UISprite>();
		
		skillObj = transform.gameObject;
        myBox = transform.FindChild("BGSprite").GetComponent<BoxCollider>();
        skillObj.SetActive(false);

        isInit = true;
        
	}
	
    /// <summary>
    /// 消耗物品学技能/提升等级界面显示
    /// </summary>
    /// <param name="itemIcon">物品图片</param>
    /// <param name="skillIcon">技能图片</param>
	public static void OpenSkillPopWnd(string itemIcon,  string skillIcon)
	{
        // isInit is true only between Awake and the first open, so the localized labels are filled
        // once.
        if (thisObj.isInit == true)
        {
            thisObj.transform.FindChild("WindowMsg").GetComponent<UILabel>().text = Localization.Localize("LingWuSureWindow-WindowMsg");
            thisObj.transform.FindChild("SureMsg").GetComponent<UILabel>().text = Localization.Localize("LingWuSureWindow-SureMsg");
            thisObj.isInit = false;
        }

		skillObj.SetActive(true);
		itemSp.spriteName = itemIcon;
		skillSp.spriteName = skillIcon;
        // The background collider is resized to the full screen size each time the popup opens.
        myBox.size = new Vector3(Screen.width, Screen.height, 1);
        FightUIInterface.OpenUIBGBox(true);
	}
	
    /// <summary>
    /// 消耗物品的界面是否显示
    /// </summary>
    /// <returns></returns>
	public static bool IsOpenSkillInputNameWnd()
	{
		return skillObj.activeSelf;
	}
	
    /// <summary>
    /// 消耗物品学技能/提升等级界面隐藏
    /// </summary>
	public static void CloseSkillPopWnd()
	{
		skillObj.SetActive(false);

        // The shared UI background box is closed only when stateMgr exists and the current state
        // is not UI.
        if (Main.stateMgr != null && Main.stateMgr.getCurrState() != GameStateManager.GameState.UI)
        {
            FightUIInterface.CloseUIBGBox();
        }
	}
}
