/*
 * Plays background music soundId only for the BgControl type; any other type does nothing. It
 * always finishes.
 */
using UnityEngine;

public class MusicTask : Task {
	
	public MusicTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		//背景音乐类型
		if(taskNode.musicCTtype == MusicCtrTask.BgControl)  
		{
			Main.audioMgr.PlayBackground(taskNode.soundId);
		}
		Finish(taskNode.id, string.Empty);
	}
}
