/*
 * Reads an item id and an amount from two text inputs on a cheat panel. InitAwake finds the inputs
 * and resets them through InitData, which leaves the id blank and sets the amount to 1. Each
 * getter returns 0 unless its text is digits only, so "12a" or an empty box gives 0, and "007"
 * gives 7.
 */
using UnityEngine;

/// <summary>
/// 道具物品数量管理
/// </summary>
public class CheatItemAndSkillSetManage : MonoBehaviour
{
    /// <summary>道具id</summary>
    private UIInput idInput;
    /// <summary>增加数量</summary>
    private UIInput numInput;

    public void InitAwake()
    {
        idInput = transform.FindChild("SkillInput").GetComponent<UIInput>();
        numInput = transform.FindChild("SkillNumInput").GetComponent<UIInput>();

        InitData();
    }

    private void Start()
    {
        // InitAwake must have run first, because it finds these inputs.
        idInput.defaultText = string.Empty;
        numInput.defaultText = string.Empty;
    }

    public void InitData()
    {
        idInput.text = string.Empty;
        numInput.text = "1";
    }

    public int GetItemID()
    {
        int itemID = 0;
        if (isIntNum(idInput.text))
        {
            itemID = int.Parse(idInput.text);
        }
        return itemID;
    }

    public int GetItemNum()
    {
        int itemNum = 0;
        if (isIntNum(numInput.text))
        {
            itemNum = int.Parse(numInput.text);
        }
        return itemNum;
    }

    /// <summary>
    /// 数字没有为0
    /// </summary>
    private bool isIntNum(string text)
    {
        foreach (char c in text)
        {
            if (!char.IsDigit(c))
            {
                return false;
            }
        }

        if (text == string.Empty)
        {
            return false;
        }

        return true;
    }
}
