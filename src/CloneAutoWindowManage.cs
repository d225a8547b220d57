/*
 * Spawns chat bubbles from the cloneObj template under the UI window panel and tracks each live
 * one in tempWnds. A bubble that clears itself calls ClearOneWindow to leave the list, and a scene
 * change clears them all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CloneAutoWindowManage : MonoBehaviour
{
    public GameObject cloneObj;
    private ArrayList tempWnds = new ArrayList();
	void Awake () 
    {
	}

    public void MakeAutoWnd(GameObject obj, string txt, float time)
    {
        
        GameObject cloneWnd = (GameObject)Instantiate(cloneObj);
        cloneWnd.transform.parent = Main.uiMgr.windowpanel.transform;
        cloneWnd.transform.localScale = Vector3.one;
        cloneWnd.transform.position = Vector3.zero;
        cloneWnd.transform.eulerAngles = Vector3.zero;
        AutoWindowChat newWndChat=cloneWnd.GetComponent<AutoWindowChat>();
        newWndChat.Create3DWindow(obj,txt,time,this);
        tempWnds.Add(newWndChat);
    }
    public void ChangeSceneDeleteAutoWindow()
    {
        // Loops over a copy because each Clear calls back into ClearOneWindow, which removes from
        // tempWnds; enumerating an ArrayList while it shrinks would throw.
        foreach(AutoWindowChat cloneOne in new ArrayList(tempWnds))
        {
            cloneOne.Clear();
        }
        tempWnds.Clear();
    }
    public void ClearOneWindow(AutoWindowChat go)
    {
        foreach (AutoWindowChat cloneOne in tempWnds)
        {
            if(cloneOne==go)
            {
                tempWnds.Remove(cloneOne);
                // The loop must stop right after Remove, because the list has changed under the
                // enumerator.
                break;
            }
        }
    }
	
}
