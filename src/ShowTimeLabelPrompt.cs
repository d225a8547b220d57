/*
 * Shows a timed message in one of two ways. ShowText draws it with IMGUI in OnGUI near the screen
 * bottom with a dark outline; ShowNGUIText and ShowTopNGUIText put it into a child UILabel
 * anchored to the bottom or top. Each call restarts the countdown. When Update's countdown reaches
 * zero, both texts are cleared and the object is deactivated. InitAwake must run before any Show
 * method, because they use the label and anchor it caches.
 */
using UnityEngine;

public class ShowTimeLabelPrompt : MonoBehaviour
{
    public GUIStyle skin;
    float saveTime;
    Color myColor;
    UILabel txtLa;
    UIAnchor anchorUI;

    string mTexts = string.Empty;
	
	public void InitAwake ()
    {
        txtLa=transform.Find("Label").GetComponent<UILabel>();
        // Gives the NGUI label a black 2-pixel outline.
        txtLa.effectStyle = UILabel.Effect.Outline;
        txtLa.effectColor = new Color(0, 0, 0, 1.0f);
        txtLa.effectDistance = new Vector2(2, 2);
        anchorUI = GetComponent<UIAnchor>();
        txtLa.text = string.Empty;
	}
	
    public void ShowText(string mText,float time,int colorIndex)
    {
        // A colorIndex outside the listed ColorStyle values keeps the color from the previous
        // call.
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
        gameObject.SetActive(true);
        saveTime = time;
        this.mTexts = mText;
        // The NGUI label is emptied so that only the IMGUI text shows; the NGUI methods likewise
        // empty mTexts, so one channel is active at a time.
        txtLa.text = string.Empty;
    }
    public void ShowNGUIText(string mText, float time)
    {
        mTexts = string.Empty;
        gameObject.SetActive(true);
        anchorUI.side = UIAnchor.Side.Bottom;
        // The label is placed 100 up from the bottom anchor; the top variant places it 100 down
        // from the top.
        txtLa.transform.localPosition = new Vector3(11.0f, 100.0f, 0);
        saveTime = time;
        txtLa.text = mText;
    }

    public void ShowTopNGUIText(string mText, float time)
    {
        mTexts = string.Empty;
        gameObject.SetActive(true);
        anchorUI.side = UIAnchor.Side.Top;
        txtLa.transform.localPosition = new Vector3(11.0f, -100.0f, 0);
        saveTime = time;
        txtLa.text = mText;
    }

    void ClearFontTween()
    {
    }

    void OnGUI()
    {
        if (mTexts != string.Empty)
        {
            Color outlineColor = new Color(0, 0, 0, 1.0f);
            // A 700×150 box centered horizontally; on a 1280×720 screen it spans x 290 to 990
            // starting at y 605.
            Rect mRect = new Rect((Screen.width / 2) - 350, (Screen.height - 75) - 40, 700, 150);
            MakeStroke(mRect, mTexts, myColor, outlineColor, 1);
        }
    }
	
	void Update () 
    {
        // This runs only while the object is active, so the countdown stops once the message hides
        // and restarts from each Show call.
        saveTime -= Time.deltaTime;
        if(saveTime<=0)
        {
            mTexts = string.Empty;
            txtLa.text = string.Empty;
            gameObject.SetActive(false);
        }
	}


    /// <summary>
    /// The outline passes return position to where it started before the last draw, so the colored
    /// text lands at the original rectangle. GUI.color is left at txtColor afterwards.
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
