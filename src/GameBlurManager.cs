/*
 * Keeps a registry from integer ids to Transforms: registration refuses ids already present,
 * lookups return null for unknown ids, and reset empties everything.
 */
using System;
using UnityEngine;
using System.Collections;


public class GameBlurManager
{
    private Hashtable allBlurObjs = new Hashtable();
	public GameBlurManager (){}
    public void RegistBlurObj(int id, Transform tran)
    {
        // A duplicate id is logged and ignored, so the first Transform stays.
        if (allBlurObjs.ContainsKey(id))
        {
            Debug.LogError("Blur Object Duplicated!");
            return;
        }
        allBlurObjs[id] = tran;
    }

    public Transform GetFocusObj(int id)
    {
        if (allBlurObjs.ContainsKey(id) == false)
            return null;
        return (Transform)allBlurObjs[id];
    }

    public void ResetBlurObj()
    {
        allBlurObjs.Clear();
        allBlurObjs = new Hashtable();
    }
}
