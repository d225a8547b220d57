/*
 * Drives the buff row under a portrait, a fixed set of OneBuffData slots filled in order from a
 * role's buff list. ShowBuffUIList skips buffs whose icon is empty, fills slots starting at 0,
 * then shows that many slots and hides the rest.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// buff管理器，玩家头像的buff
/// </summary>
public class UIBuffManage : MonoBehaviour
{

    private Hashtable buffUIList = new Hashtable();

    public void InitAwake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            OneBuffData buff = transform.GetChild(i).GetComponent<OneBuffData>();
            buff.InitAwake();
            // The key is the number after the first nine characters of the child's name; slots are
            // looked up as 0 to Count-1, so the keys must run from 0 without gaps.
            int slotKey = int.Parse(buff.name.Substring(9, buff.name.Length - 9));
            buffUIList.Add(slotKey, buff);
        }

        InitBuffUI(0);
    }

    private void InitBuffUI(int index)
    {
        for (int i = 0; i < buffUIList.Count; i++)
        {
            OneBuffData buff = (OneBuffData)buffUIList[i];

            if (i < index)
            {
                buff.gameObject.SetActive(true);
            }
            else
            {// buff提示是否关闭
                // A slot being hidden while its tip is open closes that tip, except while the game
                // state is UI.
                if (buff.GetBuffData().isShowTip &&
                    // 出错提示及显示的主要原因
                    Main.stateMgr.getCurrState() != GameStateManager.GameState.UI)
                {
                    BuffTipManage.OnHoverShowTip(false, null);
                    buff.GetBuffData().isShowTip = false;

                }
                buff.gameObject.SetActive(false);
            }
        }
    }

    public void ShowBuffUIList(ArrayList arrBuff)
    {
        // A null list returns before InitBuffUI, so the slots keep what they last showed.
        if (arrBuff == null)
        {
            return;
        }

        int index = 0;
        for (int j = 0; j < arrBuff.Count; j++)
        {
            BuffStatus bufflist = (BuffStatus)arrBuff[j];

            BuffInfo info = Main.dataMgr.buffData.GetBuffInfo(bufflist.nBuffID);
            if (info.szIcon == string.Empty)
            {
                continue;
            }
            // Buffs with icons beyond the slots are not shown.
            if (index >= buffUIList.Count)
            {
                break;
            }
            OneBuffData buffuiobj = (OneBuffData)buffUIList[index];
            buffuiobj.AddDataToUI(bufflist);
            index++;
        }

        // E.g. with three buffs, the middle one without an icon, and four slots: slots 0 and 1 are
        // filled, index ends at 2, and slots 2 and 3 are hidden.
        InitBuffUI(index);
    }
}
