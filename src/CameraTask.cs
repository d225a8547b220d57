/*
 * Plays a camera animation for the node after resetting any camera mode to None; during a skip it
 * moves straight to the next node through GoNext.
 */
using UnityEngine;

/// <summary>
/// 镜头动画任务
/// </summary>
public class CameraTask : Task {
	
	public CameraTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		if(Main.taskMgr.breakTaskCs.getBreakType() != BreakTaskType.None)
		{
			
			Main.taskMgr.GoNext(taskNode.id, string.Empty);
			return;
		}
		
		if(Main.cameraMgr.GetCameraV() != CameraMode.None)
			Main.cameraMgr.SetCameraV(CameraMode.None);
		
		// No Finish here; the node id goes to the camera manager instead.
		Main.cameraMgr.PlayCameraAni(taskNode.cameraAni,taskNode.id);
	}
	

}
