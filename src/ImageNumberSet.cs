/*
 * Shows an integer as a row of digit sprites, one child sprite per digit. InitAwake keys each
 * child by its index and hides all of them. SetShowNumber hides everything for values of 1 or
 * less; otherwise it shows one slot per digit and sets each slot's sprite from numNameList,
 * indexed by that digit's value.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 用数字图片显示数值
/// </summary>
public class ImageNumberSet : MonoBehaviour {

    private Hashtable numUIs = new Hashtable();
    private string[] numNameList = new string[]{"zd_65","zd_56","zd_57","zd_58","zd_59","zd_60","zd_61","zd_62","zd_63","zd_64"};

    public void InitAwake(bool isSetPos = false)
    {
		// Every child must be named ImgNum followed by its index starting at 0, or Find returns
		// null.
		for(int i = 0; i < transform.childCount; i++)
        {
            Transform obj = transform.Find("ImgNum"+i);
            numUIs.Add(i,obj.GetComponent<UISprite>());

            if (isSetPos)
            {
                obj.localPosition = new Vector3(obj.localPosition.x, obj.localPosition.y, -110);
            }
        }
        InitNumUI(0);
    }
    // 1及以下不显示 2以上显示
    public void SetShowNumber(int value)
    {
        if(value <= 1)//0和1不显示
        {
            InitNumUI(0);
            return;
        }
        string text = value + "";
        
        InitNumUI(text.Length);
        
        int chuanI=0;
        // Digits are written right to left: for 35, slot 1 gets 3 and slot 0 gets 5, so ImgNum0
        // holds the units digit.
        for(int i = text.Length-1; i >= 0; i--)
        {
            int chuanShuZhi = int.Parse( text[chuanI].ToString() );
            UISprite objUI = (UISprite)numUIs[i];
            objUI.spriteName = numNameList[chuanShuZhi];
            objUI.MakePixelPerfect();

            chuanI++;
        }
    }

    public void InitNumUI(int index)
    {
        for(int i = 0;i < numUIs.Count;i++)
        {
            UISprite objUI = (UISprite)numUIs[i];
            if(i < index)
            {
                objUI.gameObject.SetActive(true);
            }
            else
            {
                objUI.gameObject.SetActive(false);
            }
        }
    }
}
