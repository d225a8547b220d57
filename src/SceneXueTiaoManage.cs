/*
 * Keeps one cloned bar object per displayed actor under this transform, in a Hashtable keyed by
 * the actor's GameObject. SetRoleXueTiaoStatus updates bars that exist, clones bars for actors not
 * yet seen, and hides bars whose actor is missing from the current list. It does nothing in the
 * Talking or UI states. ClearOneXueTiao and ClearAllXueTiao destroy bars and drop their keys, so a
 * later update clones new ones.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class SceneXueTiaoManage : MonoBehaviour
{
    public GameObject xueTiaoObj;
    Hashtable  htXTList = new Hashtable();

    public void ClearAllXueTiao()
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink inside the
        // loop and every child is visited.
        for (int i = 0; i < transform.childCount;i++ )
        {
            GameObject childObj = transform.GetChild(i).gameObject;
            Destroy(childObj);
        }
        htXTList.Clear();
    }

    public void SetRoleXueTiaoStatus()
    {
        if (Main.stateMgr.getCurrState() == GameStateManager.GameState.Talking ||Main.stateMgr.getCurrState() == GameStateManager.GameState.UI)
        {
            return;
        }

        ArrayList roleList = Main.actorMgr.GetAllDisplayHPNameActors();
        foreach (RoleStatus status in roleList)
        {
            // Actors that already have a bar only get their value refreshed.
            if (htXTList.Contains(status.obj)==true)
            {
                OneXueTiaoClass temp =(OneXueTiaoClass)htXTList[status.obj];
                temp.SetSliderValue(status);
            }
            else
            {
                CloneOneXueTiao(status);
            }
        }
        //如果这个怪没在可识别范围内的时候，隐藏他的血条
        foreach (DictionaryEntry kc in htXTList)
        {
            OneXueTiaoClass mOneXueTiaoClass = (OneXueTiaoClass)kc.Value;
            // A bar is hidden when its stored RoleStatus is not in this call's list. Hidden bars
            // stay in the table and are refreshed if the actor returns.
            if (!roleList.Contains(mOneXueTiaoClass.roleStatus))
            {
                mOneXueTiaoClass.Hide();
            }
        }
    }

    public void SetXueTiaoObjVisible(RoleStatus roleStatus)
    {
        OneXueTiaoClass temp = null;
        if (htXTList.Contains(roleStatus.obj))
        {
            temp = (OneXueTiaoClass)htXTList[roleStatus.obj];
        }
        else
        {
            temp = CloneOneXueTiao(roleStatus);
        }
        // An existing bar is rebound to the status; a new one is cloned and then bound a second
        // time here.
        temp.AddXueTiaoToScene(roleStatus);
    }

    public void ClearOneXueTiao(GameObject obj)
    {
        if(htXTList.Contains(obj))
        {
            OneXueTiaoClass temp =(OneXueTiaoClass)htXTList[obj];
            FightUIInterface.DeleteMiniMapOnePrompt(obj);
            temp.ClearXueTiao();
            Destroy(temp.gameObject);
            temp = null;
            htXTList.Remove(obj);
        }
    }

    OneXueTiaoClass CloneOneXueTiao(RoleStatus status)
    {
        GameObject childObj =(GameObject)GameObject.Instantiate(xueTiaoObj);
        // After parenting, the local transform is reset so the clone sits at this object's origin
        // with unit scale and no rotation.
        childObj.transform.parent = this.transform;
        childObj.transform.localScale = Vector3.one;
        childObj.transform.localPosition = Vector3.zero;
        childObj.transform.localEulerAngles = Vector3.zero;
        OneXueTiaoClass temp = childObj.GetComponent<OneXueTiaoClass>();

        temp.AddXueTiaoToScene(status);
        temp.addXTObj = status.obj;
        // Hashtable.Add throws on a duplicate key, so both callers check Contains before cloning.
        htXTList.Add(status.obj, temp);
        return temp;
    }
}
