/*
 * Hides NPCs for a node. For another scene, the node goes to the scene manager's ShowHideNpc with
 * false. In the current scene, NPC ids, a troop id and names can each hide actors independently.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 隐藏NPC任务。可以根据单/多个NPC ID来控制，也可以通过队伍ID进行控制
/// </summary>
public class HideActorTask : Task {
	public HideActorTask()
	{
	}
	
	public override void  Exec(MainTaskNode i_taskNode)
	{
		//隐藏临时NPC
		if(i_taskNode.scenename != SceneName.CurrentScene)
		{
			Main.sceneMgr.ShowHideNpc(i_taskNode, false);
		}else
		{
		
			if(i_taskNode.npcids != string.Empty)
			{
				ArrayList actList = new ArrayList();
				string[] ids = i_taskNode.npcids.Split('-');
				foreach (string item in ids)
				{
					int iD = GameData.ReadInt(item);
					// Parts reading as 0 are skipped.
					if(iD != 0){
						actList.Add(iD);
					}
				}
				Main.actorMgr.HideActorsByIDList(actList);
			}
			
			if(i_taskNode.troopid != string.Empty)
			{
				//队伍设定ID
				int troopid = GameData.ReadInt(i_taskNode.troopid);
				Main.actorMgr.HideTeam(troopid);
			}
			
			//npc名字
			if(i_taskNode.allNodeStr != string.Empty)
			{
				ArrayList nameList = new ArrayList();
				string[] names = i_taskNode.allNodeStr.Split('-');
				foreach (string item in names)
				{
					// Empty parts are dropped, so "a--b" yields two names.
					if(item.CompareTo(string.Empty)!=0){
						nameList.Add(item);
					}
				}
				Main.actorMgr.HideActorsByNameList(nameList);
			}
		}
		Finish(i_taskNode.id, string.Empty);
		
	}

}
