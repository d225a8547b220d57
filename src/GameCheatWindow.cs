/*
 * Debug panel that collects settings in its widgets and applies them all at once in
 * StartApplication. The settings are favorability, god mode, the MiaoGuai mode, the target scene,
 * money, a skill or item grant, task starts and finishes, and actors to show. InitAwake must run
 * first: it binds the widgets, fills the scene list and ends by calling Close, which resets every
 * field. Open syncs the scene selection with the loaded level. A chosen scene that differs from
 * the loaded one is loaded and also receives any actor ids entered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Inspire.ServerBase;

public class GameCheatWindow : MonoBehaviour {

    /// <summary>
    /// Scene that StartApplication loads if it differs from the loaded level. Open sets it to the
    /// current level, and SelectedSceneFun replaces it when the player picks a scene.
    /// </summary>
    private string saveChangeSceneName = string.Empty;
    //声明全局变量
    private BoxCollider bgBox;
    private UIInput goldInputObj;
    private UIPopupList sceneListObj;
    private UICheckbox wudiCheckBox;
    private UICheckbox miaoguaiBox;
    private UICheckbox normalBox;
    private CheatHaoGanSetManage haoganObj;
    private CheatItemAndSkillSetManage itemObj;
    private CheatItemAndSkillSetManage  skillObj;
    private CheatTask startTaskObj;
    private CheatTask endTaskObj;
    private UIInput showDuiYou;
    private UIInput showNPC;

    public void InitAwake()
    {		
        this.transform.localPosition = new Vector3( 0f, 80f, 0f);
        bgBox = transform.Find("BGBoxSprite").GetComponent<BoxCollider>();
        goldInputObj = transform.Find("GoldInput").GetComponent<UIInput>();
        UIEventListener listener = UIEventListener.Get(goldInputObj.gameObject);
        // Each keystroke in the gold field goes through OnInputChick, which removes non-digits.
        listener.onInput += this.OnInputChick;
        sceneListObj = transform.Find("Scene List").GetComponent<UIPopupList>();
        sceneListObj.onSelectionChange += SelectedSceneFun;
        // The scene list is filled before any selection event can reach SelectedSceneFun.
        ShowSceneName();
        //-----------------------------------
        wudiCheckBox = transform.Find("CheckBoxUI/WuDi").GetComponent<UICheckbox>();
        miaoguaiBox = transform.Find("CheckBoxUI/MiaoGuai").GetComponent<UICheckbox>();
        normalBox = transform.Find("CheckBoxUI/HuiFuNormal").GetComponent<UICheckbox>();
        //-----------------------------------
        haoganObj = transform.Find("HaoGanDuUI").GetComponent<CheatHaoGanSetManage>();
        haoganObj.InitAwake();
        //--------------------------------
        skillObj = transform.Find("SkillUI").GetComponent<CheatItemAndSkillSetManage>();
        skillObj.InitAwake();//init skillItem
        //------------------------
        itemObj = transform.Find("ItemUI").GetComponent<CheatItemAndSkillSetManage>();
        itemObj.InitAwake();
        //------------------------
        startTaskObj = transform.Find("TaskUI/StartTask").GetComponent<CheatTask>();
        startTaskObj.InitAwake();
        endTaskObj = transform.Find("TaskUI/FinishTask").GetComponent <CheatTask>();
        endTaskObj.InitAwake();
        //------------------------
        showDuiYou = transform.Find("ShowDuiYouInput").GetComponent<UIInput>();
        showNPC = transform.Find("ShowNPCInput").GetComponent<UIInput>();
        // Starts hidden, with all inputs cleared.
        this.Close();
    }
    void Start()
    {
        // Empty hint texts leave the inputs truly blank, so the string.Empty checks in
        // StartApplication hold.
        goldInputObj.defaultText = string.Empty;
        showDuiYou.defaultText = string.Empty;
        showNPC.defaultText = string.Empty;
    }
    /// <summary>
    /// Entries with empty names are skipped, and the first remaining entry is selected. At least
    /// one name must be non-empty, or items[0] throws.
    /// </summary>
    void ShowSceneName()
    {
        //添加场景名称
        sceneListObj.items.Clear();
        for (int i = 0; i < MiniMapConfig.chinaSceneName.Length; i++)
        {
            string sceneName = MiniMapConfig.chinaSceneName[i];
            if (sceneName!=string.Empty)
            {
                sceneListObj.items.Add(sceneName);
            }
        }
			
        sceneListObj.selection = sceneListObj.items[0];
    }
    void SelectedSceneFun(string item)
    {//获取场景英文名称
        // Counting starts at 1, so the list entry at position n maps to the SceneName value at
        // index n + 1. For example, picking the third entry (position 2) gives the enum value at
        // index 3.
        int i = 1;
        foreach (string name in sceneListObj.items)
        {
            if (item == name)
            {
                System.Array valueName = System.Enum.GetValues(typeof(SceneName));
                saveChangeSceneName = valueName.GetValue(i).ToString();
                break;
            }
            ++i;
        }
    }
    /// <summary>
    /// 把当前场景名称转换为中文
    /// </summary>
    public string GetChinaSceneName(string engName)
    {
        // Reverse of SelectedSceneFun. The enum value at index i maps to list entry i - 1. A name
        // matching no enum value gives string.Empty.
        System.Array valueName = System.Enum.GetValues(typeof(SceneName));
        for (int i = 0; i < valueName.Length; i++)
        {
            string sceneEngName = valueName.GetValue(i).ToString();
            if (engName == sceneEngName)
            {  //因为 sceneListObj.items有最上面一个为空 SceneName  也有一个为空 多出来一个 所以 要--
                return sceneListObj.items[i-1] ;
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// 只提取数字
    /// </summary>
	void OnInputChick (GameObject go ,string text)
    { 
			// Backspace is left alone so that deleting works.
			if (Input.GetKey(KeyCode.Backspace)) {
				return;
			}
			
			char typedChar;
			string inputString = Input.inputString;
			// Each non-digit typed this frame removes one trailing character from the field. For
			// example, typing a after 12 leaves 12, assuming the typed character has already been
			// appended.
			for (int i = 0; i < inputString.Length; i++) {
				typedChar = inputString [i];
				if (!char.IsNumber (typedChar)) {
					string mEditString = goldInputObj.text;
					if (mEditString.Length > 0) {
						goldInputObj.text = mEditString.Substring (0, mEditString.Length - 1);
					} else {
						goldInputObj.text = string.Empty;
					}
				}
			}
    }

    public void Open()
    {
        this.gameObject.SetActive(true);
        // Recording the current level means StartApplication loads no scene unless the player
        // picks another one.
        saveChangeSceneName = Application.loadedLevelName;
        endTaskObj.InitStart();
        startTaskObj.InitStart();
        // The background collider is sized to cover the whole screen.
        bgBox.size = new Vector3(Screen.width, Screen.height, 1);
        // GameStart has no entry in the list, so the selection is only synced in other scenes.
        if (Application.loadedLevelName != "GameStart")
        {
            sceneListObj.selection = GetChinaSceneName(Application.loadedLevelName);
        }
    }

    public void Close()
    {
        // Clears the sub-panels and this panel's own inputs before hiding, so the next Open starts
        // blank.
        haoganObj.InitData();
        endTaskObj.InitData();
        startTaskObj.InitData();
        InitData();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 来判断当前窗口是否在运行
    /// </summary>
    public bool isThisWindow()
    {
        return this.gameObject.activeSelf;
    }

    //点击开始按钮,开始执行全部的功能
    public void StartApplication()
    {
        //好感度的作弊
        if(haoganObj.GetRoleHaoGan().Count > 0)
        {
            foreach(DictionaryEntry item in haoganObj.GetRoleHaoGan())
            {
                int id = (int)item.Key;
                int value = (int)item.Value;
                // Each key is an index into the FavorabilityType values, so key 0 gives the first
                // value.
                System.Array valueName = System.Enum.GetValues(typeof(FavorabilityType));
                Main.actorMgr.Test_SetFavorability((FavorabilityType)valueName.GetValue(id),value);
            }
        } 
		//无敌状态
        if (wudiCheckBox.isChecked)
        {
            Main.actorMgr.Test_WuDi();
        }
		//妙怪状态
        if (miaoguaiBox.isChecked)
        {
            if (Application.loadedLevelName != "GameStart")
            {
                // Outside GameStart, one item 11100 is granted and then used on the currently
                // controlled actor before the mode is switched on.
                Main.itemMgr.ObtainItem(11100, 1);
                Main.actorMgr.UseItem(Main.actorMgr.GetCurControlActor().GetID(), 11100);
            }
            Main.actorMgr.Test_MiaoGuai();
        }
		//恢复正常模式
        if (normalBox.isChecked)
        {
            Main.actorMgr.Test_ToNormal();
        }
		//切换场景
        if (Application.loadedLevelName != saveChangeSceneName)
        {

            // The actor manager is told about the switch only when leaving a scene other than
            // GameStart.
            if (Main.sceneMgr.currSceneName != "GameStart")
            {
                Main.actorMgr.SwitchScene();
            }
            Main.sceneMgr.LoadScene(saveChangeSceneName, string.Empty, true);
        }

		//获得金钱多少
        if (goldInputObj.text != string.Empty && isIntNum(goldInputObj.text))
        {
            // isIntNum guarantees the text is digits only and fits an int, so int.Parse cannot
            // throw here.
            Main.itemMgr.ChangeMoney(int.Parse(goldInputObj.text));
        }

        // An id of 0 or less means no skill was chosen, so nothing is learned. The item check
        // below works the same way.
        if(skillObj.GetItemID() > 0)
        {
            Main.actorMgr.Test_LearnSkill(skillObj.GetItemID(), skillObj.GetItemNum());
        }
        if(itemObj.GetItemID() >0)
        {
            Main.itemMgr.ObtainItem(itemObj.GetItemID(),itemObj.GetItemNum());
        }
        //开始 和结束 任务的开始和结束
        startTaskObj.StartAddTask(0);
        endTaskObj.StartAddTask(1);

		//显示对应
        if (showDuiYou.text != string.Empty && isIntNum(showDuiYou.text))
        {
            if (saveChangeSceneName != Application.loadedLevelName)
            {
                List<int> idList = new List<int>();
                idList.Add(int.Parse(showDuiYou.text));
                Main.sceneMgr.ChangeSceneData(saveChangeSceneName, idList, true);                
            }
            else
            {
                Main.actorMgr.DisplayActor(int.Parse(showDuiYou.text));
            }
        }
		//显示NPC
        if (showNPC.text != string.Empty && isIntNum(showNPC.text))
        {
            if (saveChangeSceneName != Application.loadedLevelName)
            {
                List<int> idList = new List<int>();
                idList.Add(int.Parse(showNPC.text));
                Main.sceneMgr.ChangeSceneData(saveChangeSceneName, idList, true);
            }
            else
            {
                Main.actorMgr.DisplayActor(int.Parse(showNPC.text));
            }
        }
    }

    /// <summary>
    /// True only for non-empty text made of digits that also fits an int. For example, 99999999999
    /// is all digits but fails TryParse and gives false.
    /// </summary>
    bool isIntNum(string text)
    {
        for (int i = 0; i < text.Length; i++)
        {
            if (!char.IsDigit(text[i]))
            {
                return false;
            }
        }
        if (text == string.Empty)
        {
            return false;
        }
        // Digits beyond the int range are no int.
        int nValue;
        return int.TryParse(text, out nValue);
    }
    /// <summary>
    /// Unchecks all three mode boxes, empties the three text inputs and resets the skill and item
    /// pickers.
    /// </summary>
    public void InitData()
    {
        normalBox.isChecked = false;//回复正常状态初始化为false
        wudiCheckBox.isChecked = false;//恢复无敌状态初始化为false
        miaoguaiBox.isChecked = false;//妙怪初始化为false
        goldInputObj.text = string.Empty;
        showDuiYou.text = string.Empty;
        showNPC.text = string.Empty;
        skillObj.InitData();
        itemObj.InitData();
    }
}
