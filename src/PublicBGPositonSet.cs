/*
 * Places this object horizontally by comparing the width of its Sprite child with the screen
 * width, and places it again whenever the screen width changes.
 */
using UnityEngine;

public class PublicBGPositonSet : MonoBehaviour
{
    int screenWidth;
    int bgWidth;
    float oldPos;

    void Awake()
    {
        bgWidth = (int)transform.Find("Sprite").localScale.x;
        screenWidth = Screen.width;
        oldPos = bgWidth / 2;
    }

    void Start()
    {
        float upX = 0;
        // A background wider than the screen is shifted left by the overflow plus 50 more. For a
        // width of 1200 on a 1000-wide screen, upX is -200 + 600 - 50 = 350; otherwise upX is half
        // the width.
        if (bgWidth > screenWidth)
        {
            upX = -(bgWidth - screenWidth) + oldPos-50;
        }
        else
        {
            upX = oldPos;
        }
        transform.localPosition = new Vector3(upX, transform.localPosition.y, transform.localPosition.z);
    }

    void Update()
    {
        if (screenWidth != Screen.width)
        {
            screenWidth = Screen.width;
            Start();
        }
    }
}
