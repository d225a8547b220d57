/*
 * Shows one message at a time with IMGUI near the top of the screen, outlined, for a set number of
 * seconds. The component enables itself in ShowText and disables itself when Update's countdown
 * reaches zero, so OnGUI and Update run only while a message is up. InitAwake starts it disabled.
 */
using UnityEngine;

public class ShowTimeTopPromptText : MonoBehaviour
{
    public GUIStyle skin;
    float saveTime;
    Color myColor;

    string mTexts = string.Empty;
	
	public void InitAwake ()
    {
	    this.enabled = false;
	}
	
    /// <summary>
    /// The defaults show white text for 3 seconds. A new call replaces the current message and
    /// restarts the timer, and an unlisted colorIndex keeps the previous color.
    /// </summary>
    public void ShowText(string msg, float showtime = 3.0f, int colorIndex = (int)ColorStyle.White)
    {
        mTexts = msg;
        saveTime = showtime;
        switch (colorIndex)
        {
            case (int)ColorStyle.Black:
                myColor = Color.black;
                break;
            case (int)ColorStyle.White:
                myColor = Color.white;
                break;
            case (int)ColorStyle.Red:
                myColor = Color.red;
                break;
            case (int)ColorStyle.Yellow:
                myColor = Color.yellow;
                break;
            case (int)ColorStyle.Green:
                myColor = Color.green;
                break;
        }
        this.enabled = true;
    }

    void OnGUI()
    {
        if (mTexts!=string.Empty)
        {
            Color outlineColor = new Color(0, 0, 0, 1.0f);
            // A 700×150 box centered horizontally, 50 pixels below the top of the screen.
            Rect mRect = new Rect((Screen.width / 2) - 350, 50, 700, 150);
            MakeStroke(mRect,mTexts,myColor,outlineColor, 1);
        }
    }
	
	void Update () 
    {
        saveTime -= Time.deltaTime;
        if(saveTime<=0)
        {
            mTexts = string.Empty;
            this.enabled=false;
        }
	}


    /// <summary>
    /// The four outline draws cancel out in position, so the final colored label sits at the
    /// original rectangle; GUI.color stays at txtColor afterwards.
    /// </summary>
    void MakeStroke(Rect position, string txt, Color txtColor, Color outlineColor, int outlineWidth)
    {
        //四个方向都画上底下颜色的字体
        position.y -= outlineWidth;
        GUI.color = outlineColor;
        GUI.Label(position, txt, skin);

        position.y += outlineWidth * 2;
        GUI.Label(position, txt, skin);

        position.y -= outlineWidth;
        position.x -= outlineWidth;
        GUI.Label(position, txt, skin);

        position.x += outlineWidth * 2;
        GUI.Label(position, txt, skin);

        position.x -= outlineWidth;
        GUI.color = txtColor;
        GUI.Label(position, txt, skin);
    }
}
