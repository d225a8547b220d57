/*
 * Keeps one tab button in a row selected. The selected tab shows its pressed sprite, sits 6 units
 * below the shared baseline and ignores clicks, while every other tab returns to its normal sprite
 * and baseline. A selection comes from a clicked tab's name or from an index applied at the end of
 * the frame, and InitButton clears it.
 */
using System.Collections;
using UnityEngine;

public class BagChooseItemState : MonoBehaviour
{
    private float saveOldPos = 0;
    private int saveCount = 0;
    private UIImageButton currBtn;
    /// <summary>
    /// Keys are the numbers parsed from child names. Later loops read keys 0 to Count-1, so the
    /// numbers must run contiguously from 0.
    /// </summary>
    private Hashtable tableList = new Hashtable();

    void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            UIImageButton imgBtn = child.GetComponent<UIImageButton>();
            // Child names are a 6-character prefix followed by the index. A non-numeric suffix
            // makes int.Parse throw, and a repeated index makes Hashtable.Add throw.
            int index = int.Parse(imgBtn.name.Substring(6, imgBtn.name.Length - 6));
            tableList.Add(index, imgBtn);
        }
        // Tab 0's y becomes the baseline every tab is reset to, so all tabs share one resting
        // height.
        saveOldPos = (tableList[0] as UIImageButton).transform.localPosition.y;
    }

    public void SetImgButtonStates(UIImageButton btn)
    {
        for (int i = 0; i < tableList.Count; i++)
        {
            UIImageButton imgBtn = (UIImageButton)tableList[i];
            if (btn == imgBtn)
            {
                // The collider is disabled so the chosen tab cannot be clicked again.
                imgBtn.GetComponent<BoxCollider>().enabled = false;
                imgBtn.enabled = false;
                imgBtn.target.spriteName = imgBtn.pressedSprite;
                imgBtn.transform.localPosition = new Vector3
                {
                    x = imgBtn.transform.localPosition.x,
                    y = saveOldPos - 6,
                    z = imgBtn.transform.localPosition.z
                };
                currBtn = imgBtn;
            }
            else
            {
                imgBtn.GetComponent<BoxCollider>().enabled = true;
                imgBtn.enabled = true;
                imgBtn.target.spriteName = imgBtn.normalSprite;
                imgBtn.transform.localPosition = new Vector3
                {
                    x = imgBtn.transform.localPosition.x,
                    y = saveOldPos,
                    z = imgBtn.transform.localPosition.z
                };
            }
        }
    }

    /// <summary>
    /// Only the stored current tab is restored; with nothing selected the method returns at once.
    /// </summary>
    public void InitButton()
    {
        if (currBtn == null)
        {
            return;
        }
        currBtn.GetComponent<BoxCollider>().enabled = true;
        currBtn.enabled = true;
        currBtn.target.spriteName = currBtn.normalSprite;
        currBtn.transform.localPosition = new Vector3
        {
            x = currBtn.transform.localPosition.x,
            y = saveOldPos,
            z = currBtn.transform.localPosition.z
        };
        currBtn = null;
    }

    public void OnChangeItemList(GameObject go)
    {
        int index = int.Parse(go.name.Substring(6, go.name.Length - 6));
        SetImgButtonStates((UIImageButton)tableList[index]);
    }

    public void SetIndexShowItemList(int index)
    {
        if (index >= tableList.Count || index < 0)
        {
            return;
        }
        saveCount = index;
        // saveCount is read only when the coroutine resumes, so several calls in one frame all
        // apply the last index.
        StartCoroutine(NextSetImgState());
    }

    IEnumerator NextSetImgState()
    {
        yield return new WaitForEndOfFrame();
        SetImgButtonStates((UIImageButton)tableList[saveCount]);
    }
}
