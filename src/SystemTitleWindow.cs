/*
 * Title window whose buttons come in numbered groups under TitleGrid, plus the same numbered title
 * buttons as the settings window. InitAwake builds both tables from child names. Open marks this
 * window's title button as pressed and resets the sprite sizes of all grouped buttons; Close
 * reverses the title state. BackGameEnter asks the scene manager to load the main menu.
 */
using System.Collections;
using UnityEngine;
using LitJson;

public class SystemTitleWindow : MonoBehaviour
{
    private Hashtable titleList = new Hashtable();
    private Hashtable imgBtnList = new Hashtable();

    public void InitAwake()
    {
        transform.localPosition = Vector3.zero;

        Transform myTr = transform.Find("TitleGrid");
        for (int i = 0; i < myTr.childCount; i++)
        {
            Transform tr = myTr.GetChild(i);
            UIImageButton[] imgBtn = tr.GetComponentsInChildren<UIImageButton>();
            ArrayList arrList = new ArrayList();
            // The group key is the child name with its first eleven characters dropped, and it
            // must parse as a unique integer. The value is every UIImageButton under that child,
            // in GetComponentsInChildren order.
            int key = int.Parse(tr.name.Substring(11, tr.name.Length - 11));

            for (int j = 0; j < imgBtn.Length; j++)
            {
                UIImageButton obj = imgBtn[j];
                arrList.Add(obj);
            }
            titleList.Add(key, arrList);
        }

        Transform titleGridObj = transform.Find("PublicBG/UITitleAnchor/UITitle").GetComponent<Transform>();
        for (int i = 0; i < titleGridObj.childCount; i++)
        {
            Transform trans = titleGridObj.GetChild(i);
            // Parsed with the same five-character prefix rule as in SystemSetWindow, so both
            // windows expect the same title layout.
            int key = int.Parse(trans.name.Substring(5, trans.name.Length - 5));
            imgBtnList.Add(key, trans.Find("Image Button").GetComponent<UIImageButton>());
        }
    }

    public void Open()
    {
        SetGameTitleState(true);
        gameObject.SetActive(true);
        SetSystemTitleBtnInit();
    }

    public void Close()
    {
        gameObject.SetActive(false);
        // Unlike Open, the object is deactivated first and the title button is restored
        // afterwards.
        SetGameTitleState(false);
    }

    private void SetSystemTitleBtnInit()
    {
        // Looks up groups by keys 0 to Count-1, so TitleGrid children must be numbered from zero
        // with no gaps.
        for (int i = 0; i < titleList.Count; i++)
        {
            ArrayList btnList = (ArrayList)titleList[i];
            foreach (UIImageButton item in btnList)
            {
                item.target.MakePixelPerfect();
            }
        }
    }

    private void SetGameTitleState(bool flg)
    {
        for (int j = 0; j < imgBtnList.Count; j++)
        {
            UIImageButton imgButton = (UIImageButton)imgBtnList[j];
            // The InputSetGameWindowType.Set button is disabled and drawn pressed while this
            // window is open, and enabled and drawn normal when it closes.
            if (j == (int)InputSetGameWindowType.Set)
            {
                if (flg)
                {
                    imgButton.enabled = false;
                    imgButton.target.spriteName = imgButton.pressedSprite;
                }
                else
                {
                    imgButton.enabled = true;
                    imgButton.target.spriteName = imgButton.normalSprite;
                }
            }

            imgButton.target.MakePixelPerfect();
        }
    }

    public void BackGameEnter()
    {
        Main.sceneMgr.LoadMainMenu(false);
    }
}
