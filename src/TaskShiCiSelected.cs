/*
 * Panel in which the player types an answer to a shown prompt. InitAwake builds an NGUI input
 * field and its label in code, localizes the static labels, and hides the panel. Open stores the
 * expected answer, shows the prompt and stretches the background collider over the screen.
 * SureOnClick compares the trimmed input with that answer, reports the result through uiMgr.TiShi
 * and a prompt, and closes the panel only when Open was called with isOver set.
 */
using System;
using UnityEngine;
using LitJson;

public class TaskShiCiSelected : MonoBehaviour
{
    private Transform inputTrans;
    private BoxCollider myBox;
    private bool isFinish;
    private string saveResult;
    private UILabel tipLa;
    private UIInput shiceInput;
    public void InitAwake()
    {
        transform.localPosition = Vector3.zero;

        inputTrans = transform.Find("InputBGSprite");

        myBox = transform.Find("BGSprite").GetComponent<BoxCollider>();

        tipLa = transform.Find("TipLabel").GetComponent<UILabel>();

        GameObject iuObj = new GameObject("InputUI");
        iuObj.transform.parent = this.transform;
        // The input object is created in code as a child of this panel, with a fixed offset, no
        // rotation and unit scale.
        iuObj.transform.localPosition = new Vector3(-65.5f, 0, 0);
        iuObj.transform.localEulerAngles = Vector3.zero;
        iuObj.transform.localScale = Vector3.one;
        shiceInput = iuObj.AddComponent<UIInput>();

        UILabel label = NGUITools.AddChild(iuObj).AddComponent<UILabel>();
        label.gameObject.name = "Label";
        // The font is loaded from Resources by path each time InitAwake runs.
        label.font = (UIFont)Resources.Load("SimFont/HanYiJianTi", typeof(UIFont));
        label.pivot = UIWidget.Pivot.Left;
        label.transform.localPosition = new Vector3(-46, 0, -15);
        label.transform.localEulerAngles = Vector3.zero;
        label.transform.localScale = new Vector3(21, 21, 1);
        label.depth = 5;

        shiceInput.label = label;
        shiceInput.defaultText = string.Empty;
        label.text = string.Empty;
        // Input is limited to seven characters.
        shiceInput.maxChars = 7;

        BoxCollider iuBox = iuObj.AddComponent<BoxCollider>();
        // The collider is what makes the input field clickable; its centre is offset to the right
        // to cover the input background.
        iuBox.center = new Vector3(66, 1, -2);
        iuBox.size = new Vector3(240, 30, 0);

        transform.Find("TipLabel").GetComponent<UILabel>().text = Localization.Localize("TaskShiCiSelected-TipLabel");
        transform.Find("WriteLabel").GetComponent<UILabel>().text = Localization.Localize("TaskShiCiSelected-WriteLabel");

        Close();
    }

    public void SureOnClick()
    {
        // Both sides are trimmed, so leading and trailing spaces never decide the result.
        if (shiceInput.text.Trim() == saveResult.Trim())
        {
            Main.uiMgr.TiShi(true);
            FightUIInterface.ShowPromptText(Localization.Localize("TaskShiCiSelected-yes"), 1, 3);
        }
        else
        {
            Main.uiMgr.TiShi(false);
            FightUIInterface.ShowPromptText(Localization.Localize("TaskShiCiSelected-error"), 2, 3);
        }

        // On a wrong answer with isFinish false, the panel stays open so the player can try again.
        if (isFinish) Close();
    }

    public void Open(string tishiMsg, string result, bool isOver=false)
    {
        shiceInput.defaultText = string.Empty;
        shiceInput.label.text = string.Empty;
        gameObject.SetActive(true);
        isFinish = isOver;
        saveResult = result;

        tipLa.text = Localization.Localize("TaskShiCiSelected-ShangLian") + tishiMsg;

        // Sizing the background collider to the screen in pixels lets it catch clicks across the
        // whole screen while the panel is open.
        myBox.size = new Vector3(Screen.width, Screen.height, 0);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        // The text is cleared on close as well as on open, so an old answer is never seen on
        // reopening.
        shiceInput.defaultText = string.Empty;
        shiceInput.label.text = string.Empty;
    }
}
