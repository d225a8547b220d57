/*
 * Switches a camera effect on or off by camEffect (depth of field, camera motion blur or plain
 * motion blur), then always finishes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 镜头特效任务（景深、动态模糊）
/// </summary>
public class JingShenTask : Task {
	
	public JingShenTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		//景深类型
		if(taskNode.camEffect == CameraEffect.DepthOfView)
		{
			//开启景深
			if(taskNode.switchoc == SwitchType.open)
			{
				Main.cameraMgr.startDepthView(true);
				// A nonzero radius wins: the focus object is cleared and a fixed focus distance is
				// used, so allNodeStr is ignored.
				if(taskNode.radius != 0)
				{
					Main.cameraMgr.setFocusObj(null,0,0,0);
					Main.cameraMgr.setDepthDistance(taskNode.radius,taskNode.focalSize
						,taskNode.aperture,taskNode.maxBlurDis);
				}else if(taskNode.allNodeStr != string.Empty)
				{
					// allNodeStr is read as an id. A blur-manager focus object is tried first,
					// then the first actor with that id; if neither exists, only an error is
					// logged.
					Transform focusobj = Main.blurManager.GetFocusObj(GameData.ReadInt(taskNode.allNodeStr));
					if(focusobj != null)
					{
						Main.cameraMgr.setFocusObj(focusobj,taskNode.focalSize
									,taskNode.aperture,taskNode.maxBlurDis);
					}else
					{
						ArrayList actlist = Main.actorMgr.GetActorsFromID(GameData.ReadInt(taskNode.allNodeStr));
						if(actlist.Count > 0)
						{
							Transform focusact = ((Actor)actlist[0]).moveCtrl.GetTransform();
							Main.cameraMgr.setFocusObj(focusact,taskNode.focalSize
									,taskNode.aperture,taskNode.maxBlurDis);
						}else{
							Debug.LogError("can Not found Blur Object ID:"+ taskNode.allNodeStr);
						}
					}
				}
				
			}else //关闭景深
				Main.cameraMgr.startDepthView(false);
		}else if(taskNode.camEffect == CameraEffect.CameraMotionBlur) //摄像机动态模糊--打斗镜头
		{
			if(taskNode.switchoc == SwitchType.open)
			{
				// blurDegree, minBlur and maxBlur go straight to the camera manager.
				Main.cameraMgr.OpenCamMotionBlur(taskNode.blurDegree,taskNode.minBlur,taskNode.maxBlur);  	
			}else
				Main.cameraMgr.CloseCamMotionBlur();	
		}
		else if(taskNode.camEffect == CameraEffect.MotionBlur) //普通动态模糊---大招眩晕
		{
			if(taskNode.switchoc == SwitchType.open)
			{
				Main.cameraMgr.OpenMotionBlur(taskNode.blurDegree);  	
			}else
				Main.cameraMgr.CloseMotionBlur();
		}
		
		Finish(taskNode.id, string.Empty);
	}
}
