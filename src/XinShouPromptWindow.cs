/*
 * Shows newcomer-guide prompts and keeps static flags that record which guide steps have happened
 * or been skipped. Init indexes every child of PromptUIObj by the number after its first eight
 * name characters and hides them all. InitXinShouData resets the flags and the stages table.
 * GetXinShouData copies them into a XinShouArchive, and SetPassingXinShouData restores them from
 * one. ShowPromptWindow reacts only to "roleMove": after a one-second delay it shows prompt 0 and
 * puts the game into UI state, and SetTimeHideUI undoes both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class XinShouPromptWindow : MonoBehaviour
{
    /// <summary>
    /// Values are window names. IsFindShowOldWnd searches the values, not the keys.
    /// </summary>
    Hashtable stages = new Hashtable(); //缓存当前已经显示过的步骤

    /// <summary>
    /// Prompt objects keyed by the number in their names. Key 0 is the one the roleMove path shows
    /// and hides.
    /// </summary>
    Hashtable uiWndList = new Hashtable(); // UIwindow列表

    private const float otherShowTime = 10f;

    /// <summary>
    /// These flags are static, so every instance and any other class reads and writes the same
    /// values. They are saved and restored only through the archive methods below.
    /// </summary>
    public static bool isFirstLevelUp = false;
    public static bool isFirstLearnZhaoShi = true;
    public static bool isFirstLearnNeiGong = false; // 首次学习内功
    public static bool isFirstGetLingWuItem = true;
    public static bool isFirstGetNewArm = true;
    public static bool isPassGetSkillBook = false; // 跳过学习武功书
    public static bool isFirstGetSkillBook = true; // 首次得到武功书
    public static bool isFirstNeiGongBook = true; // 首次获得内功书 

    public static bool isPassGetNewArm = false; // 跳过获得新装备
    public static bool isPassGetLingWuItem = false;// 跳过获得灵悟点的过程
    public static bool isPassGetNeiGongBook = false; // 跳过获得内功书 

    /// <summary>
    /// 初始化游戏引导
    /// </summary>
    ///
    public void Init()
    {
        transform.localPosition = Vector3.zero;
        transform.Find("PromptUIObj/PromptUI0/Image Button").localPosition = new Vector3(285, 202, -3.35f);
        for (int i = 0; i < transform.Find("PromptUIObj").childCount; i++)
        {
            Transform ttrans = transform.Find("PromptUIObj").GetChild(i);
            // The key is the name after its first eight characters, so eight letters followed by 3
            // gives key 3. A name with no numeric tail throws.
            int wndNum = int.Parse(ttrans.name.Substring(8, ttrans.name.Length - 8));
            uiWndList.Add(wndNum, ttrans.gameObject);
            // Every prompt starts hidden until ShowPromptWindow or DelayShowUI turns one on.
            ttrans.gameObject.SetActive(false);
        }
    }

    public void InitXinShouData()
    {
        // These values match the field initializers, so a reset gives the same guide state as a
        // fresh start.
        isFirstLevelUp = false;
        isFirstLearnZhaoShi = true;
        isFirstGetLingWuItem = true;
        isFirstGetNewArm = true;
        isFirstGetSkillBook = true;
        isFirstLearnNeiGong = false;
        isFirstNeiGongBook = true;
        isPassGetSkillBook = false;
        isPassGetNewArm = false;
        isPassGetLingWuItem = false;
        isPassGetNeiGongBook = false;
        stages.Clear();
    }

    public XinShouArchive GetXinShouData()
    {
        XinShouArchive archive = new XinShouArchive();
        // Hashtable is a reference type, so the archive holds the live stages table itself. Later
        // changes to stages also show in that archive.
        archive.saveShowStage = stages;
        archive.isFirstLevelUp = isFirstLevelUp;
        archive.isFirstLearnZhaoShi = isFirstLearnZhaoShi;
        archive.isFirstGetLingWuItem = isFirstGetLingWuItem;
        archive.isFirstGetSkillBook = isFirstGetSkillBook;
        archive.isFirstGetNewArm = isFirstGetNewArm;
        archive.isFirstLearnNeiGong = isFirstLearnNeiGong;
        archive.isPassGetNewArm = isPassGetNewArm;
        archive.isPassGetSkillBook = isPassGetSkillBook;
        archive.isPassGetLingWuItem = isPassGetLingWuItem;
        archive.isFirstNeiGongBook = isFirstNeiGongBook;
        archive.isPassGetNeiGongBook = isPassGetNeiGongBook;
        return archive;
    }

    public void SetPassingXinShouData(XinShouArchive xinshoudata)
    {
        // Entries are copied into the existing table one by one. A null archive or a null
        // saveShowStage leaves stages empty.
        stages.Clear();
        if (xinshoudata != null && xinshoudata.saveShowStage != null)
        {
            foreach (DictionaryEntry item in xinshoudata.saveShowStage)
            {
                stages.Add(item.Key, item.Value);
            }
        }
        // A save without guide data starts the guide as a new game does.
        if (xinshoudata == null)
        {
            InitXinShouData();
            return;
        }
        isFirstLevelUp = xinshoudata.isFirstLevelUp;
        isFirstLearnZhaoShi = xinshoudata.isFirstLearnZhaoShi;
        isFirstGetLingWuItem = xinshoudata.isFirstGetLingWuItem;
        isFirstGetNewArm = xinshoudata.isFirstGetNewArm;
        isFirstGetSkillBook = xinshoudata.isFirstGetSkillBook;
        isFirstLearnNeiGong = xinshoudata.isFirstLearnNeiGong;
        isPassGetNewArm = xinshoudata.isPassGetNewArm;
        isPassGetSkillBook = xinshoudata.isPassGetSkillBook;
        isPassGetLingWuItem = xinshoudata.isPassGetLingWuItem;
        isFirstNeiGongBook = xinshoudata.isFirstNeiGongBook;
        isPassGetNeiGongBook = xinshoudata.isPassGetNeiGongBook;
    }

    private bool IsFindShowOldWnd(string wndName)
    {
        // Linear search over every shown step, comparing each stored name with wndName.
        foreach (DictionaryEntry item in stages)
        {
            string shownName = (string)item.Value;
            if (shownName == wndName)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 显示游戏引导提示
    /// </summary>
    /// <param name="wndName"></param>
    public void ShowPromptWindow(string wndName)
    {
        // Any other name is ignored, so the window stays in whatever state it was in.
        switch (wndName)
        {
            case "roleMove": // 根据UI指示点击屏幕某处查看角色
                gameObject.SetActive(true);
                StartCoroutine(DelayShowUI(1));
                break;
        };
    }

    /// <summary>
    /// 延迟显示，由于第一个回合进行时再显示提示界面
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator DelayShowUI(float time)
    {
        // Waits the given number of seconds, one for roleMove, before showing prompt 0 and
        // switching the game state to UI.
        yield return new WaitForSeconds(time);
        (uiWndList[0] as GameObject).SetActive(true);
        Main.stateMgr.setCurrState(GameStateManager.GameState.UI);
    }

    /// <summary>
    /// 自动定时关闭ui显示
    /// </summary>
    public void SetTimeHideUI()
    {
        (uiWndList[0] as GameObject).SetActive(false);
        // Hides both the prompt and the window, then returns the game state to Normal, reversing
        // DelayShowUI.
        gameObject.SetActive(false);
        Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
    }
}
