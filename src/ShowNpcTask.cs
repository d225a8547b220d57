/*
 * Reveals actors for a task node and then finishes it. A node with a scene name defers to the
 * scene manager. Otherwise it shows a troop, a dash-separated id list and a dash-separated name
 * list, each only when its string is non-empty.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShowNpcTask : Task
{
    public override void Exec(MainTaskNode taskNode)
    {
        if (taskNode.scenename != SceneName.Null)
        {
            Main.sceneMgr.ShowHideNpc(taskNode,true);
        }
        else
        {
            //显示 troopid 队伍
            if (taskNode.troopid != string.Empty)
            {
                int team = GameData.ReadInt(taskNode.troopid);
                Main.actorMgr.DisplayTeam(team);
            }

            //显示NPCids
            if (taskNode.npcids != string.Empty)
            {

                ArrayList idlist = new ArrayList();
                string[] npclst = taskNode.npcids.Split('-');
                foreach (string i in npclst)
                {
                    // Ids that read as 0 are dropped, so "3-0-7" shows actors 3 and 7.
                    int id = GameData.ReadInt(i); if (id != 0)
                        idlist.Add(id);
                }
                Main.actorMgr.DisplayActorsByIDList(idlist);
            }
            //显示NPC名称
            if (taskNode.allNodeStr != string.Empty)
            {

                ArrayList npcreflist = new ArrayList();
                string[] npcrefs = taskNode.allNodeStr.Split('-');
                foreach (string i in npcrefs)
                {
                    // Empty pieces left by doubled or trailing dashes are skipped.
                    if (i.CompareTo(string.Empty) != 0)
                        npcreflist.Add(i);
                }
                Main.actorMgr.DisplayActorsByNameList(npcreflist);
            }
        }
        Finish(taskNode.id,string.Empty) ;
 
   }
}
