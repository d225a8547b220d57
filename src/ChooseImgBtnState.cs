/*
 * Marks one child image button as chosen. The chosen button shows its hover sprite and is disabled
 * so hover and press no longer change it, while every other button goes back to its normal sprite
 * and is enabled. Awake indexes children by the number after a 6-character name prefix and chooses
 * index 0.
 */
using System.Collections;
using UnityEngine;

public class ChooseImgBtnState : MonoBehaviour 
{
    private Hashtable btnList = new Hashtable();

    void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            int index = int.Parse(child.name.Substring(6, child.name.Length - 6));
            btnList.Add(index, child.GetComponent<UIImageButton>());
        }
        InitBtnState();
    }

    public void ChooseImageSprite(GameObject obj)
    {
        UIImageButton imgBtn = obj.GetComponent<UIImageButton>();
        foreach (DictionaryEntry item in btnList)
        {
            UIImageButton btn = (UIImageButton)item.Value;
            if (btn == imgBtn)
            {
                btn.target.spriteName = btn.hoverSprite;
                btn.enabled = false;
            }
            else
            {
                btn.target.spriteName = btn.normalSprite;
                btn.enabled = true;
            }
        }
    }

    public void InitBtnState()
    {
        // A child numbered 0 must exist.
        ChooseImageSprite((btnList[0] as UIImageButton).gameObject);
    }
}
