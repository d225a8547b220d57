/*
 * Keeps a favorability value for each role on a cheat panel. InitAwake finds the popup list, the
 * input and the prompt label, fills the list with the names in TaskConfigure.zjname, and then
 * subscribes SetHaoGanFunction to selection changes. Picking a name selects that role's id and
 * shows any stored value. AddHaoGan checks the input and stores it under that id in saveHaoGan,
 * which GetRoleHaoGan hands out and InitData empties.
 */
using UnityEngine;
using System.Collections;

public class CheatHaoGanSetManage : MonoBehaviour
{
    private UIPopupList haoganduListObj;//多选择
    private UIInput haoganInput;//多输入
    private UILabel haoganTiShiLa;//提示语

    private Hashtable saveHaoGan = new Hashtable();//角色对应多好感度

    /// <summary>
    /// Holds the role id from TaskConfigure.zjid for the current selection; -1 means none, and
    /// AddHaoGan also requires it to be above 0.
    /// </summary>
    private int currSelectID = -1;

    public void InitAwake()
    {
        haoganInput = transform.FindChild("HaoGanInput").GetComponent<UIInput>();
        haoganduListObj = transform.FindChild("HaoGanRoleName List").GetComponent<UIPopupList>();
        haoganTiShiLa = transform.FindChild("HaoGanPromptLabel").GetComponent<UILabel>();

        ShowRoleNameList();

        haoganduListObj.onSelectionChange += SetHaoGanFunction;
    }

    private void Start()
    {
        // InitAwake must have run before this, because it finds the input used here.
        haoganInput.defaultText = string.Empty;
    }

    private void ShowRoleNameList()
    {
        haoganduListObj.items.Clear();

        for (int i = 0; i < TaskConfigure.zjname.Length; i++)
        {
            haoganduListObj.items.Add(TaskConfigure.zjname[i]);
        }
    }

    private void SetHaoGanFunction(string item)
    {
        // State is cleared first, so an empty or unknown name leaves no role selected and the
        // input empty.
        currSelectID = -1;
        haoganInput.text = string.Empty;

        if (item == string.Empty)
        {
            return;
        }

        // zjname and zjid are read as parallel arrays, so the name's position picks the id; with
        // duplicate names the first match wins.
        int index = 0;
        foreach (string namelist in TaskConfigure.zjname)
        {
            if (item == namelist)
            {
                currSelectID = TaskConfigure.zjid[index];
                if (saveHaoGan.ContainsKey(currSelectID))
                {
                    haoganInput.text = (int)saveHaoGan[currSelectID] + string.Empty;
                }

                break;
            }
            index++;
        }
    }

    /// <summary>
    /// 操作好感度方法
    /// </summary>
    public void AddHaoGan()
    {
        // Only digit-only text passes, so a sign or a space rejects the value; e.g. "50" with role
        // 3 stores 3→50, and a later "80" overwrites it.
        if (haoganInput.text != string.Empty && currSelectID > 0 && isIntNum(haoganInput.text))
        {
            int haoGanValue = int.Parse(haoganInput.text);
            if (currSelectID != -1)
            {
                bool isHave = false;
                // With an empty table the loop body never runs and Add below stores the value;
                // otherwise the first pass finds the key and overwrites it.
                for (int i = 0; i < saveHaoGan.Count; i++)
                {
                    if (saveHaoGan.ContainsKey(currSelectID))
                    {
                        isHave = true;
                        saveHaoGan[currSelectID] = haoGanValue;
                        break;
                    }
                }

                if (!isHave)
                {
                    saveHaoGan.Add(currSelectID, haoGanValue);
                }
            }
        }
    }

    /// <summary>
    /// Returns the table itself, so the caller sees later edits and the Clear done by InitData.
    /// </summary>
    public Hashtable GetRoleHaoGan()
    {
        return saveHaoGan;
    }

    /// <summary>
    /// 是否整数
    /// </summary>
    private bool isIntNum(string text)
    {
        // Every char must pass char.IsDigit; the empty check comes afterwards because an empty
        // string passes the loop.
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

    public void InitData()
    {        
        haoganTiShiLa.text = string.Empty;
        // Needs at least one item in the list, as filled by ShowRoleNameList.
        haoganduListObj.selection = haoganduListObj.items[0];
        haoganInput.text = string.Empty;
        saveHaoGan.Clear();
    }
}
