/*
 * Applies a ToolData test setup to the running game in a fixed order. It starts and finishes
 * tasks, loads a scene, shows NPCs, teaches skills, and grants items, favorability and money. It
 * can also switch on invincibility, run the miaoguai step and restore the normal state. List
 * entries are dash-separated, usually as "a-b" pairs, and any entry without a dash throws when its
 * second part is read.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolManager
{
	public void RunTestTool(ToolData data){
		if(data.startTaskLst.Count>0){
			// Each entry is "task-part", which is passed to the task manager as two strings.
			foreach(string tasknode in data.startTaskLst){
				string[]taskpart=tasknode.Split(new char[]{'-'});
				Main.taskMgr.AddTestTask(taskpart[0],taskpart[1]);
			}
		}
		if(data.finishiTaskLst.Count>0){
			foreach (string tasknode in data.finishiTaskLst) {
				string[]taskpart=tasknode.Split(new char[]{'-'});
				Main.taskMgr.AddTestFinishTask(taskpart[0],taskpart[1]);
			}
		}
		
		if(data.scenename!=SceneName.None){
			
			// Unless the current scene is "GameStart", actors are switched out before the new
			// scene loads.
			if(Main.sceneMgr.currSceneName!="GameStart"){
				Main.actorMgr.SwitchScene();				
			}				
		
			Main.sceneMgr.LoadScene(data.scenename.ToString(),data.borthPos,true);
			
			
		}
		
		if(data.showNpc!=string.Empty){
			// For example, "3-5" becomes the ids 3 and 5.
			List<int> npclst =stringChangeIntLst(data.showNpc);
			// When a scene is chosen and it is not the loaded level, the NPC ids are written into
			// that scene's stored data instead of being shown now.
			if(data.scenename!=SceneName.None && data.scenename.ToString()!=Application.loadedLevelName){
				ShowHideOtherSceneNpc(data.scenename.ToString(),npclst,true);
			}else{
				foreach (int i in npclst) {
					Main.actorMgr.DisplayActor(i);
				}
			}
		}
		if(data.friendlyNpc!=string.Empty){
			List<int> ftlist= stringChangeIntLst(data.friendlyNpc);
			// Friendly NPCs follow the same rule as showNpc and are likewise stored as shown.
			if(data.scenename!=SceneName.None && data.scenename.ToString()!=Application.loadedLevelName){
				ShowHideOtherSceneNpc(data.scenename.ToString(),ftlist,true);
			}else{
				foreach (int i in ftlist) {
					Main.actorMgr.DisplayActor(i);
				}
			}
		}
		if(data.jinengLst.Count>0){
			foreach(string jn in data.jinengLst){
				string[] jinengs=jn.Split(new char[]{'-'});
				// Skill pairs are read with GameData.ReadInt, while item and favorability pairs
				// below use int.Parse.
				Main.actorMgr.Test_LearnSkill(GameData.ReadInt(jinengs[0]),GameData.ReadInt(jinengs[1]));
			}
		}
		if(data.itemLst.Count>0){
			foreach(string id in data.itemLst){
				string[] items=id.Split(new char[]{'-'});
		Main.itemMgr.ObtainItem(int.Parse(items[0]),int.Parse(items[1]));
			}
		}
		if(data.haoganLst.Count>0){
			foreach(string haogan in data.haoganLst){
				string[] haogans=haogan.Split(new char[]{'-'});
		// The first part is a character id "1"–"8" and is mapped through GetFavorabilityType; any
		// other id maps to None.
		Main.actorMgr.Test_SetFavorability(TaskConfigure.GetFavorabilityType(haogans[0]),int.Parse(haogans[1]));
			}
		}
		if(data.yuanbao!=0){
			Main.itemMgr.ChangeMoney(data.yuanbao);
		}
		if(data.wudi){
			Main.actorMgr.Test_WuDi();
		}
		if(data.miaoguai){
			// Outside "GameStart", this grants one of item 1 and has the player (id 10100) use it.
			if(Application.loadedLevelName!="GameStart"){
			Main.itemMgr.ObtainItem(1,1);
			Main.actorMgr.UseItem(int.Parse(TaskConfigure.playerId),1);
			}
		}
		if(data.huifuZC){
			Main.actorMgr.Test_ToNormal();
		}				
	}
	
	/// <summary>
	/// Splits on dashes and converts each part with GameData.ReadInt.
	/// </summary>
	private List<int> stringChangeIntLst(string str)
	{
		string[] strings = str.Split(new char[]{'-'});
		List<int> ids = new List<int>();
        foreach (string i_str in strings)
        {
            ids.Add(GameData.ReadInt(i_str));
        }
		return ids;		
	}
	
	private void ShowHideOtherSceneNpc(string scene,List<int> npclst,bool isshow)
	{
		Main.sceneMgr.ChangeSceneData( scene,npclst,isshow);		
		
	}
}
