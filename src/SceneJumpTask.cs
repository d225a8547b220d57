/*
 * Finishes the node, then loads the target scene unless it is already loaded.
 */
using UnityEngine;

public class SceneJumpTask : Task {
	
	public SceneJumpTask()
	{
	}
	
	
	/// <summary>
	/// 场景跳转任务
	/// </summary>
	/// <param name="taskNode"></param>
	public override void Exec(MainTaskNode taskNode)
	{
		string sceneId = taskNode.scenename.ToString();
		// Finish runs before the scene switch, and also when the target equals the current level,
		// which only logs an error.
		Finish(taskNode.id, string.Empty);
		//只有当前场景和跳转场景不相同时才 能执行场景跳转
		if(Application.loadedLevelName != sceneId)
		{
			Main.actorMgr.SwitchScene();
			Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
			Main.sceneMgr.LoadScene(sceneId , taskNode.allNodeStr , true);
		}else
			Debug.LogError("bu Neng Tian Xie CurrentScene");
	}
}
