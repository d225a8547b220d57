/*
 * Plays a scripted camera clip on this object's Animation and advances the current task when it
 * ends. Main camera control is set to None while the clip plays, and is set back to Free only in
 * StopCameraAni.
 */
using UnityEngine;
using KXSGCodec;

public class TaskCameraControl : MonoBehaviour 
{
	string AniCamName = string.Empty;
	bool taskCameIsUse;
	Animation thisAnimation;

	string curId = string.Empty;

    void Start()
	{
		thisAnimation = transform.animation;
    }

    public void EnterScene()
    {
        thisAnimation = transform.animation;
    }
	
	public void PlayCameraAni(string ani, string curid)
	{
        curId = curid;
		taskCameIsUse = true;
		AniCamName = ani;

        Main.cameraMgr.SetCameraV(CameraMode.None);//关闭主控制器，使用当前控制器


        if(thisAnimation[AniCamName] != null)
		{
            if (thisAnimation.IsPlaying(ani))
            {
                thisAnimation.Stop(ani);
            }
            thisAnimation.Play(AniCamName);
            // The story goes on when the clip ends (an animation event in the scene).
            CancelInvoke("backCamera");
            Invoke("backCamera", thisAnimation[AniCamName].length);
		}
		else
        {
            // A missing clip advances the task at once instead of leaving it waiting.
            backCamera();
			Debug.LogError("not found this Animation Id:" + AniCamName);
		}
	}

	/// <summary>
	/// Matches clip names by walking the component's animation states.
	/// </summary>
	bool AnimationExist(string name)
	{
		foreach(AnimationState state in thisAnimation)
		{
			if(state.name == name)
			{
				return true;
			}
		}
		return false;
	}
	
	public bool StopCameraAni()//若使用摄像机则停止并返回true，若没有使用摄像机则返回false
	{	
		if(taskCameIsUse)
		{
			thisAnimation.Stop(AniCamName);
            CancelInvoke("backCamera");
            Main.cameraMgr.SetCameraV(CameraMode.Free);//关闭当前主控制器，恢复原先控制器
			taskCameIsUse = false;
            return true;
        }
        return false;
    }

    public void EndCameraAni()
    {
    }

    public void backCamera()
    {
        if (curId != string.Empty)
        {
            // The id is cleared before GoNext, so a second call for the same clip, from the timer
            // or an event, advances nothing.
            string cid = curId;
            curId = string.Empty;
            Main.taskMgr.GoNext(cid, string.Empty);
        }
    }
}
