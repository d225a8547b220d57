/*
 * Drives a dialogue step for the task system. StarTalk records the current task id and hands the
 * lines to the UI, SetOptions filters the player's choices by favorability requirements and shows
 * them, and SetOptionFriendly or EndTalk advance the task. The three private lists are filled in
 * parallel, one entry per option shown, so a choice index refers to the same position in each.
 */
using UnityEngine;
using System.Collections.Generic;
using KXSGCodec;

public class TalkManager
{
    public delegate void TalkSoundFinishEvent();
    public TalkSoundFinishEvent talkSoundFinish;
    
    public string curID;
    TalkOptionTask optionsTask = new TalkOptionTask();

    List<int> haogan = new List<int>();
    List<string> xuanxid = new List<string>();
    List<int> haoGanId = new List<int>();
    string endMsg = string.Empty;


    public void StarTalk(string id, string nextid, string npcid,List<OneDuihua> talklist,string npcname)
    {
        curID = id;
        bool needOpions = Main.taskMgr.IsShowTalkUI(id, nextid);
        //页面处理
        FightUIInterface.UpdateTalkMsg(npcid, talklist, needOpions, npcname);
    }
    public string GetEndTalkMsg()
    {
        return endMsg;
    }
    /// <summary>
    /// 设置对话最后一句
    /// </summary>
    public void SetEndTalkMsg(List<OneDuihua> talklist)
    {
        // Expects a non-empty list; the last line's text is kept for GetEndTalkMsg.
        endMsg = Main.languageMgr.GetText(talklist[talklist.Count - 1].msgKey);
    }
    /// <summary>
    /// 对方的好感度
    /// </summary>
    public void StarOptionsTalk(List<string> npchaogan)
    {                                                  
        foreach (string item in npchaogan)
        {
            // Each entry has the form type|amount, e.g. a|10 passes 10 as the change for type a; a
            // non-numeric amount makes int.Parse throw.
            string[] parts = item.Split('|');
            Main.actorMgr.ChangeFavorability(TaskConfigure.GetFavorabilityType(parts[0]), int.Parse(parts[1]));
        }
        optionsTask.Finish(curID, string.Empty);
    }
    /// <summary>
    /// 设置选项
    /// </summary>
    public void SetOptions(List<TalkOpention> options,string nextid)
    {
        xuanxid.Clear();
        haogan.Clear();
        haoGanId.Clear();
        foreach (TalkOpention item in options)
        {
            bool success = true;
            if(item.requirement.Count > 0)
            {
                foreach (Requirement itemRequire in item.requirement)
                {
                    // Type 0 needs the first id's favorability to be at least haogan, e.g. 25
                    // against 30 hides the option; any other type needs it to be at least the
                    // second id's favorability.
                    if (itemRequire.type == "0")
                    {
                        if (Main.actorMgr.GetFavorability(TaskConfigure.GetFavorabilityType(itemRequire.firistid)) < int.Parse(itemRequire.haogan))
                        {
                            success = false;
                            break;
                        }
                    }
                    else
                    {
                        if (Main.actorMgr.GetFavorability(TaskConfigure.GetFavorabilityType(itemRequire.firistid)) < Main.actorMgr.GetFavorability(TaskConfigure.GetFavorabilityType(itemRequire.secondid)))
                        {
                            success = false;
                            break;
                        }
                    }
                }
                // A single failed requirement hides the option, so it gets no list entries and no
                // label.
                if (!success) continue;
            }

            haogan.Add(item.haogan);
            xuanxid.Add(item.ntid);
            haoGanId.Add(item.hgid);
            int playerId = GameData.ReadInt(TaskConfigure.playerId);
            NPCInfo info = Main.dataMgr.npcData.GetNPCInfo(playerId);
            FightUIInterface.CreateLabelObject(Main.languageMgr.GetText(item.TalkKey),TaskConfigure.playerId,info.szName);
        }
    }
    /// <summary>
    /// 选择选项
    /// </summary>
    public void SetOptionFriendly(int num)
    {
        // Only positive favorability values are applied, but the task always moves on to the
        // option's next id.
        if(haogan[num] > 0 )
        Main.actorMgr.ChangeFavorability(TaskConfigure.GetFavorabilityType(haoGanId[num].ToString()), haogan[num]);
        Main.taskMgr.GoNext(curID, xuanxid[num]);
    }

    public void EndTalk()
    {
        Main.taskMgr.GoNext(curID, string.Empty);
    }
}
