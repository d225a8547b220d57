/*
 * Keeps a sibling image button named HuaKuaiButton aligned under this object's lower edge every
 * frame. It also mirrors this object's press, hover, drag and drop events onto that button's
 * sprite.
 */
using UnityEngine;

public class ScrollBarAddButton : MonoBehaviour
{
    UIImageButton imgBtn;

    void Awake()
    {
        imgBtn = transform.parent.Find("HuaKuaiButton").GetComponent<UIImageButton>();
    }

    void Update()
    {
        if(imgBtn!=null)
        {
            // The button is placed at this object's x and z, with y lowered by half the y scale; y
            // 0 with a scale of 100 gives -50.
            imgBtn.transform.localPosition = new Vector3() { x = transform.localPosition.x, y = transform.localPosition.y - transform.localScale.y / 2.0f, z = transform.localPosition.z };
        }
    }

    void OnClick()
    {

    }

    void OnPress(bool isPress)
    {
        if(imgBtn==null)
        {
            return;
        }

        if(isPress)
        {
            // Pressing shows the hover sprite, not the pressed one; the pressed sprite is shown
            // only while dragging.
            imgBtn.target.spriteName = imgBtn.hoverSprite;
        }
        else
        {
            imgBtn.target.spriteName = imgBtn.normalSprite;
        }
    }

    void OnHover(bool isHover)
    {
        // Hover reuses the press handling, so entering shows the hover sprite and leaving restores
        // the normal one.
        OnPress(isHover);
    }

    void OnDrag()
    {
        if (imgBtn == null)
        {
            return;
        }

        imgBtn.target.spriteName = imgBtn.pressedSprite;
    }

    void OnDrop()
    {
        if (imgBtn == null)
        {
            return;
        }

        imgBtn.target.spriteName = imgBtn.normalSprite;
    }
}
