/*
 * Passes the scene name, the switch value as text and allNodeStr to the scene-open manager, then
 * finishes.
 */
using UnityEngine;

public class SceneOpenStateTask : Task {
	
	public SceneOpenStateTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		string sceneName = taskNode.scenename.ToString();
		Main.SceneOpenMgr.SetOneSceneState(sceneName , taskNode.switchoc.ToString() , taskNode.allNodeStr);
		Finish(taskNode.id, string.Empty);
	}
}
