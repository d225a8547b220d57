/*
 * Sizes a tooltip background sprite to fit its text label. Awake registers the most recently
 * awakened instance as the static target of ShowText and looks up the "TextLabel" and "BGSprite"
 * children. Start sizes the background for whatever text the label already holds, and later
 * ShowText calls resize it through that instance. ShowText does nothing once the instance is
 * destroyed.
 */
using UnityEngine;

public class AutoScaleBG : MonoBehaviour
{
    static AutoScaleBG mInstance;
    private UILabel text;
    private UISprite background;
    private Transform mTrans;
    private Vector3 mPos;
    private Vector3 mSize;
    

    void Awake()
    {
        mInstance = this;
        text = transform.Find("TextLabel").GetComponent<UILabel>();
        background = transform.Find("BGSprite").GetComponent<UISprite>();
    }

    void OnDestroy() { mInstance = null; }

    void Start()
    {
        mTrans = transform;
        mPos = mTrans.localPosition;
        mSize = mTrans.localScale;
        SetText(text.text);
    }

    /// <summary>
    /// Null or empty text leaves both the label and the background unchanged.
    /// </summary>
    void SetText(string tooltipText)
    {
        if (text != null && !string.IsNullOrEmpty(tooltipText))
        {
            if (text != null)
            {
                text.text = tooltipText;
            }
            mPos = Input.mousePosition;
            if (background != null)
            {
                Transform mBackgroundTrans = background.transform;
                Transform mTextTrans = text.transform;
                Vector3 textPosition = mTextTrans.localPosition;
                Vector3 textScale = mTextTrans.localScale;
                // The label's size in local units is relativeSize times the label's scale. To that
                // the code adds the border widths plus twice the label's inset past the left (or
                // top) border, so the same padding appears on both sides. Example: relativeSize
                // (3,1), scale (20,20), all borders 5, label at (10,-8) gives width 60+10+2*5=80
                // and height 20+10+2*3=36.
                mSize = text.relativeSize;
                mSize.x *= textScale.x;
                mSize.y *= textScale.y;
                // X
                mSize.x += background.border.x + background.border.z + (textPosition.x - background.border.x) * 2f;
                // Y
                mSize.y += background.border.y + background.border.w + (-textPosition.y - background.border.y) * 2f;
                mSize.z = 1f;
                mBackgroundTrans.localScale = mSize;
            }
            if (mPos.x + mSize.x > Screen.width) { mPos.x = Screen.width - mSize.x; }
            if (mPos.y - mSize.y < 0f) { mPos.y = mSize.y; }
            mPos.x = mPos.x - Screen.width*0.5f;
            mPos.y = mPos.y - Screen.height*0.5f;
        }
    }

    static public void ShowText(string tooltipText)
    {
        if (mInstance != null)
        {
            mInstance.SetText(tooltipText);
        }
    }
}
