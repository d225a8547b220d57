/*
 * Renames an NPC and places NPCs for a node. In the current scene it sets position, angle and
 * animation on each matching actor; for another scene it passes the pose to the scene manager's
 * ChangeSceneNpcPos. It always finishes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// NPC出生位置、朝向、ID、名字修改；动作修改。
/// </summary>
public class InitActorTask : Task {
	
	public InitActorTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		string sceneID = taskNode.scenename.ToString();

		//Npc名字设置
		if(taskNode.npcid != string.Empty)
		{
			int iD = GameData.ReadInt(taskNode.npcid);
			// The new name is the language text for allNodeStr; an id of 0 skips renaming.
			if(iD != 0)
			{
				Main.actorMgr.SetActorName(iD ,Main.languageMgr.GetText(taskNode.allNodeStr)); 
			}
		}
		
		foreach (NpcInit item in taskNode.NpcInitList)
		{
			//Npc读取ID
			if(item.id == string.Empty)
			{
				continue;
			}
			int iD = System.Convert.ToInt32(item.id);
			ArrayList actlist = Main.actorMgr.GetTaskActorsFromID(iD);
			//InitActorTask一般修改本场景的Npc。
			if( sceneID == SceneName.CurrentScene.ToString())
			{
				foreach (Actor act in actlist)
				{
					//设置位置
					act.moveCtrl.SetPosition(item.Pos);
					//设置朝向
					act.moveCtrl.SetAngle(item.Angle);
					//设置动作
					act.aniCtrl.Play(taskNode.ani);
				}		
			}			
			else	
			{
				//修改Npc其他场景初始位置、朝向
				Main.sceneMgr.ChangeSceneNpcPos(sceneID , iD , item.Pos ,item.Angle);
			}
		}
		Finish(taskNode.id, string.Empty);
	}
}
