/*
 * Draws a full-screen texture whose alpha moves toward 0 or 1 on each OnGUI pass, giving a fade
 * that FadeIn and FadeOut steer. Either call sets the direction and arms a one-shot flag. When the
 * clamped alpha reaches the matching end, OnGUI sends the configured method name to eventObj and
 * disarms the flag.
 */
using UnityEngine;

public class CameraFadeInOrOut : MonoBehaviour
{

    public Texture2D fadeTexture;
    private float fadeSpeed = 1f;
    private int drawDepth = -1000;
   private float fadeDirection = -1;
    private float currentAlpha;
    private Color mycolor;
    public GameObject eventObj = null;
    public string cameraInFunName = null;
    public string cameraOutFunName = null;
    bool isFadeInStart = false;//相机推进结束
    bool isFadeOutStart = false;//相机退出结束

    void OnGUI()
    {
        // With fadeSpeed 1 the alpha moves by deltaTime per pass, so a full fade takes about one
        // second of summed deltaTime. Clamp01 makes the exact 0 and 1 tests below reachable.
        currentAlpha += fadeDirection * fadeSpeed * Time.deltaTime;
        currentAlpha = Mathf.Clamp01(currentAlpha);
        mycolor.a = currentAlpha;
        GUI.color = mycolor;
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);

        if (isFadeInStart&&currentAlpha == 0f)
        {
            //相机推进结束
            if (eventObj != null && !string.IsNullOrEmpty(cameraInFunName))
            {
                eventObj.SendMessage(cameraInFunName, this, SendMessageOptions.DontRequireReceiver);
            }
            isFadeInStart = false;
        }

        if (isFadeOutStart && currentAlpha == 1f)
        {
            //相机退出结束
            if (eventObj != null && !string.IsNullOrEmpty(cameraOutFunName))
            {
                eventObj.SendMessage(cameraOutFunName, this, SendMessageOptions.DontRequireReceiver);
            }
            isFadeOutStart = false;
        }
    }

    public void FadeIn()
    {
        fadeDirection = -1;
        isFadeInStart = true;
    }
    public void FadeOut()
    {
        fadeDirection =1;
        isFadeOutStart = true;
    }
}
