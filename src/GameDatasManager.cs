/*
 * Loads the game's data tables from asset bundles one at a time inside a coroutine, then starts
 * the game. Most core tables come from StreamingAssets/DataFolder; each is read with WWW, its main
 * asset is cast to the expected type, and then Init is called or the asset is handed to a manager
 * before the bundle is unloaded. Quest bundles are gathered from three folders into one list and
 * given to the task manager in a single call. Chat, dialogue, condition, story, fish, box,
 * save-trigger and scene-character data go into static fields or other managers. Cursor textures,
 * archive setup, the main menu and the Normal state come last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class GameDatasManager : MonoBehaviour 
{
    public  BuffData     buffData;
    public  SkillData    skillData;
    public  ItemData     itemData;
    public  GameNPCData  npcData;
    public  FightNPCData fightNpcData;
    public  DropData     dropData;
    public  NPCSoundData npcSoundData;
    public  MapData      mapData;
    public FightTeamData teamData;
    public NeiGongData   neiGongData;
    public WuGongData wuGongData;
    public AIData        aiData;
    public TalkAIData    talkAIData;
    public RealizationData realizationData;
    public TaskConditionData ConditionData;

    /// <summary>
    /// Collects the bigtaskdata of every quest bundle. It is a field that nothing here clears, so
    /// it keeps growing across calls to StartLoadDatas.
    /// </summary>
    private List<BigTaskData> AllTask = new List<BigTaskData>();

    //剧情。
    public StoryRes StoryResData;                                        //播音
    public StoryMusic MusicData;                                             //音乐
    public EffectData RoleEffectData;                                        //人物动作

	/// <summary>
	/// Does nothing unless iterated, for example by StartCoroutine. Each yield waits for one read
	/// to finish, so bundles load strictly in the order written, and later steps can rely on
	/// earlier fields being set.
	/// </summary>
	public IEnumerator StartLoadDatas ()
    {
        string szPath = "file://" + Application.dataPath + "/StreamingAssets/DataFolder/";

        WWW www = new WWW(szPath + "BUFF.assetbundle"); yield return www;
        // The cast uses 'as', so a bundle whose main asset has another type gives null, and the
        // Init call on the next line then throws and ends the coroutine there.
        buffData = www.assetBundle.mainAsset as BuffData;
        buffData.Init();
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "InitiativeSkill.assetbundle"); yield return www;
        skillData = www.assetBundle.mainAsset as SkillData;
        skillData.Init();
        www.assetBundle.Unload(true);


        www = new WWW(szPath + "Item.assetbundle"); yield return www;
        itemData = www.assetBundle.mainAsset as ItemData;
        itemData.Init();
        www.assetBundle.Unload(true);


        www = new WWW(szPath + "NPC.assetbundle"); yield return www;
        npcData = www.assetBundle.mainAsset as GameNPCData;
        npcData.Init();
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "FightingNPC.assetbundle"); yield return www;
        fightNpcData = www.assetBundle.mainAsset as FightNPCData;
        fightNpcData.Init();
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "Drop.assetbundle"); yield return www;
        dropData = www.assetBundle.mainAsset as DropData;
        dropData.Init();
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "NPCSound.assetbundle"); yield return www;
        npcSoundData = www.assetBundle.mainAsset as NPCSoundData;
        npcSoundData.Init();
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "Map.assetbundle"); yield return www;
        mapData = www.assetBundle.mainAsset as MapData;
        mapData.Init();
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "Team.assetbundle"); yield return www;
        teamData = www.assetBundle.mainAsset as FightTeamData;
        teamData.Init();
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "NeiGong.assetbundle"); yield return www;
        neiGongData = www.assetBundle.mainAsset as NeiGongData;
        neiGongData.Init();
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "WuGong.assetbundle"); yield return www;
        wuGongData = www.assetBundle.mainAsset as WuGongData;
        wuGongData.Init();
        www.assetBundle.Unload(true);
        
        www = new WWW(szPath + "AI.assetbundle"); yield return www;
        aiData = www.assetBundle.mainAsset as AIData;
        aiData.Init();
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "TalkAI.assetbundle"); yield return www;
        talkAIData = www.assetBundle.mainAsset as TalkAIData;
        talkAIData.Init();
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "Realization.assetbundle"); yield return www;
        realizationData = www.assetBundle.mainAsset as RealizationData;
        www.assetBundle.Unload(true);


        // Quest bundles come from the Zhuxian, Zhixian and Qiyu folders, in that order. Within a
        // folder, the order is whatever GetFiles returns.
        string path = Application.dataPath + "/ExcelTransform/DataTask/Zhuxian";
        DirectoryInfo zhu = new DirectoryInfo(path);
        FileInfo[] zhuFiles = zhu.GetFiles();
        foreach (FileInfo zhufile in zhuFiles)
        {
            // The extension is the text after the last dot. For example, 'a.b.assetbundle' splits
            // into [a, b, assetbundle] and is loaded, while 'a.assetbundle.meta' ends in 'meta'
            // and is skipped.
            string[] zhuArr = zhufile.Name.Split('.');
            if (zhuArr[zhuArr.Length - 1] == "assetbundle")
            {
                WWW zhudata = new WWW("file://" + Application.dataPath + "/ExcelTransform/DataTask/Zhuxian/" + zhufile.Name); yield return zhudata;
                OneTaskData dt = zhudata.assetBundle.mainAsset as OneTaskData;
                // Only the bigtaskdata member of each OneTaskData is kept.
                AllTask.Add(dt.bigtaskdata);
                zhudata.assetBundle.Unload(true);
            }
        }


        path = Application.dataPath + "/ExcelTransform/DataTask/Zhixian";
        DirectoryInfo zhi = new DirectoryInfo(path);
        FileInfo[] zhiFiles = zhi.GetFiles();
        foreach (FileInfo zhifile in zhiFiles)
        {
            string[] zhiArr = zhifile.Name.Split('.');
            if (zhiArr[zhiArr.Length - 1] == "assetbundle")
            {
                WWW zhidata = new WWW("file://" + Application.dataPath + "/ExcelTransform/DataTask/Zhixian/" + zhifile.Name); yield return zhidata;
                OneTaskData zt = zhidata.assetBundle.mainAsset as OneTaskData;
                AllTask.Add(zt.bigtaskdata);
                zhidata.assetBundle.Unload(true);
            }
        }


        path = Application.dataPath + "/ExcelTransform/DataTask/Qiyu";
        DirectoryInfo qi = new DirectoryInfo(path);
        FileInfo[] qiFiles = qi.GetFiles();
        foreach (FileInfo qifile in qiFiles)
        {
            string[] qiArr = qifile.Name.Split('.');
            if (qiArr[qiArr.Length - 1] == "assetbundle")
            {
                WWW qidata = new WWW("file://" + Application.dataPath + "/ExcelTransform/DataTask/Qiyu/" + qifile.Name); yield return qidata;
                OneTaskData qt = qidata.assetBundle.mainAsset as OneTaskData;
                AllTask.Add(qt.bigtaskdata);
                qidata.assetBundle.Unload(true);
            }
        }

        // Called once, after all three folders are read, so the task manager gets every chain
        // together.
        Main.taskMgr.AddTaskChain(AllTask);

        www = new WWW(szPath + "ClickTrigger.assetbundle"); yield return www;
        ClickChatData clickchatdata = www.assetBundle.mainAsset as ClickChatData;
        // Click, automatic and range triggers all go through the same InitChatData call, each
        // passing its own collection.
        ChatDataManager.InitChatData(clickchatdata.allClickChatData);
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "ZidongTrigger.assetbundle"); yield return www;
        ZiDongChatData zidongchatdata = www.assetBundle.mainAsset as ZiDongChatData;
        ChatDataManager.InitChatData(zidongchatdata.allZiDongChatData);
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "RangeTrigger.assetbundle"); yield return www;
        RangChatData rangchatdata = www.assetBundle.mainAsset as RangChatData;
        ChatDataManager.InitChatData(rangchatdata.allRangChatData);
        www.assetBundle.Unload(true); 

        www = new WWW(szPath + "Dialogue.assetbundle"); yield return www;
        DialogueData dialoguedata = www.assetBundle.mainAsset as DialogueData;
        // Dialogue takes the whole asset rather than one of its collections, through a separate
        // initDialogue call.
        ChatDataManager.initDialogue(dialoguedata);
        www.assetBundle.Unload(true);


        www = new WWW(szPath + "TaskCondition.assetbundle"); yield return www;
        ConditionData = www.assetBundle.mainAsset as TaskConditionData;
        // Condition data is passed to the task manager's checkCondition after the task chains have
        // already been added.
        Main.taskMgr.checkCondition.InitCondition(ConditionData.AllTaskConditionDt);
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "StoryRes.assetbundle"); yield return www;
        StoryResData = www.assetBundle.mainAsset as StoryRes;
        // Story assets are kept both on this component and in static fields of StoryResManager, so
        // other code can reach them without this component.
        StoryResManager.StoryData = StoryResData;
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "StorySound.assetbundle"); yield return www;
        MusicData = www.assetBundle.mainAsset as StoryMusic;
        StoryResManager.MusicData = MusicData;
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "RoleEffect.assetbundle"); yield return www;
        RoleEffectData = www.assetBundle.mainAsset as EffectData;
        StoryResManager.RoleEffect = RoleEffectData;
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "StoryAnimation.assetbundle");  yield return www;
        // The camera animation, box, save-trigger and scene-character assets below are assigned
        // straight to other classes and are not stored on this component.
        StoryResManager.CameraAniData = www.assetBundle.mainAsset as StoryAnimation;
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "FishItem.assetbundle"); yield return www;
        FishItemData fishdata = www.assetBundle.mainAsset as FishItemData;
        // The fish manager receives the whole FishItemData asset and does its own setup.
        Main.fishMgr.InitFishData(fishdata);
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "Box.assetbundle"); yield return www;
        TreasureBoxManager.treasureData = www.assetBundle.mainAsset as TreasureData;
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "SaveTrigger.assetbundle"); yield return www;
        StoryResManager.AutoTriggerData = www.assetBundle.mainAsset as StorySaveTrigger;
        www.assetBundle.Unload(true);

        www = new WWW(szPath + "SceneCharacter.assetbundle"); yield return www;
        Main.assetMgr.sceneOpt = www.assetBundle.mainAsset as SceneRoleOptData;
        www.assetBundle.Unload(true);

        //加载鼠标图片
        Object[] MouseImgs = Resources.LoadAll("Other/Cursors", typeof(Texture2D)); yield return MouseImgs;
        Main.MouseSet.SetMouseImgs(MouseImgs);

        // Archive setup runs after every table above is assigned.
        Main.archiveMgr.Init();

        // Opening the main menu and switching to Normal are the last steps, so both happen only
        // after loading has finished without an exception.
        Main.sceneMgr.LoadMainMenu(true);
        Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
    }
}
