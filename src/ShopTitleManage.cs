/*
 * Manages a row of tab buttons, with at most one selected. InitAwake indexes each child button by
 * the number after the first six characters of its name. It also hides each button's highlight
 * sprite and keeps the y of button 0 as the resting height. Selecting a tab, directly or by index
 * through SetIndexShowItemList, disables that button and shows its highlight while restoring the
 * others. InitButton undoes only the current selection.
 */
using UnityEngine;
using System.Collections;
public class ShopTitleManage : MonoBehaviour
{
    private Hashtable btnList = new Hashtable();
    private Hashtable spList = new Hashtable();
    private float saveOldPos;
    /// <summary>
    /// Tab index kept for the deferred selection; if SetIndexShowItemList runs twice in a frame,
    /// both coroutines apply the later index.
    /// </summary>
    private int saveCount;

    private UIImageButton currBtn;
    private UISprite currSp;
    public void InitAwake()
    {
        for (int i = 0; i < transform.childCount;i++ )
        {
            Transform tempChild = transform.GetChild(i);
            UIImageButton tempBtn = tempChild.GetComponent<UIImageButton>();
            int id = int.Parse(tempBtn.name.Substring(6, tempBtn.name.Length - 6));
            btnList.Add(id, tempBtn);

            UISprite tempSp = tempChild.Find("Sprite").GetComponent<UISprite>();
            tempSp.gameObject.SetActive(false);
            spList.Add(id, tempSp);
        }
        // Requires a button with ID 0; all tabs share its resting y.
        saveOldPos = (btnList[0] as UIImageButton).transform.localPosition.y;
    }
    public void OnChangeItemList(GameObject go)
    {
        int index = int.Parse(go.name.Substring(6, go.name.Length - 6));
        SetImgButtonStates(btnList[index] as UIImageButton);
    }

    public void SetImgButtonStates(UIImageButton btn)
    {
        // Iterates IDs 0 to Count - 1, so tab IDs must run without gaps.
        for (int i = 0; i < btnList.Count; i++)
        {
            UIImageButton tempBtn = (UIImageButton)btnList[i];
            UISprite tempSp = (UISprite)spList[i];
            if (btn == tempBtn)
            {
                // The selected tab's collider and button are turned off, so it can't be clicked
                // again while selected.
                tempBtn.GetComponent<BoxCollider>().enabled = false;
                tempBtn.enabled = false;
                tempBtn.target.spriteName = tempBtn.pressedSprite;
                // The selected tab drops 6 units below saveOldPos and the others go back to it,
                // so selecting the same tab twice does not stack the offset.
                tempBtn.transform.localPosition = new Vector3(tempBtn.transform.localPosition.x, saveOldPos - 6, tempBtn.transform.localPosition.z);
                currBtn = tempBtn;
                currSp = tempSp;
                tempSp.gameObject.SetActive(true);
            }
            else
            {
                tempBtn.GetComponent<BoxCollider>().enabled = true;
                tempBtn.enabled = true;
                tempBtn.target.spriteName = tempBtn.normalSprite;
                tempBtn.transform.localPosition = new Vector3(tempBtn.transform.localPosition.x, saveOldPos, tempBtn.transform.localPosition.z);
                tempSp.gameObject.SetActive(false);
            }
        }
    }

    public void InitButton()
    {
        if (currBtn == null)
        {
            return;
        }
        currBtn.GetComponent<BoxCollider>().enabled = true;
        currBtn.enabled = true;
        currBtn.target.spriteName = currBtn.normalSprite;
        currBtn.transform.localPosition = new Vector3(currBtn.transform.localPosition.x, saveOldPos, currBtn.transform.localPosition.z);
        currSp.gameObject.SetActive(false);
        currBtn = null;
    }

    public void SetIndexShowItemList(int index)
    {
        // Out-of-range indexes are ignored, leaving the selection as it is.
        if (index >= btnList.Count || index < 0)
        { 
            return;
        }
        saveCount = index;
        StartCoroutine(NextSetImgState());
    }
    IEnumerator NextSetImgState()
    {
        // The selection is applied at the end of the current frame, not during the call that asked
        // for it.
        yield return new WaitForEndOfFrame();
        SetImgButtonStates(btnList[saveCount] as UIImageButton);
    }
}
