/*
 * Tracks the open state, visited flag and tip text for every SceneName value. InitState builds one
 * entry per enum name, and SetSceneLst swaps in a loaded list. Lookups scan the list by scene
 * name, and the first match wins; a missing name logs an error. GetOpenScenes returns the visited
 * scenes, not the ones whose state is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SceneOpenStateManager
{
    private List<OneSceneState> SceneStateLst = new List<OneSceneState>();

    public SceneOpenStateManager()
    {
    }

    /// <summary>
    /// Appends to the current list rather than replacing it.
    /// </summary>
    public void InitState()
    {
        string[] names = Enum.GetNames(typeof(SceneName));

        for (int i = 0; i < names.Length; i++)
        {
            OneSceneState data = new OneSceneState();
            // TianRenJiaoZongTan starts open and visited with no tip; every other scene starts
            // closed with the localized SceneTip text.
            if (names[i] == "TianRenJiaoZongTan")
            {
                data.state = true;
                data.haveInto = true;
            }
            else
            {
                data.tiShi = Localization.Localize("SceneTip");
            }
            
            data.sceneName = names[i];
            SceneStateLst.Add(data);
        }
    
    }

    public void SetSceneLst(List<OneSceneState> lst)
    {
        // Keeps the given list object itself, so later changes made through this manager affect
        // the caller's list.
        SceneStateLst = lst;
    }

    public List<OneSceneState> GetSceneStateLst()
    {
        return SceneStateLst;
    }

    public OneSceneState GetOneSceneState(string sceneName)
    {
        OneSceneState data = FindSceneData(sceneName);
        if (data == null)
        {
            Debug.LogError("Not Have This Scene Name save data!!!!");
            return null;
        }
        return data;
    }

    public void SetOneSceneState(string name, string oc, string ts)
    {
       OneSceneState data = FindSceneData(name);
       if (data == null)
       {
           Debug.LogError("Not Have This Scene Name!!!!");
           return;
       }

       // Only the exact text "open" opens the scene. Any other value closes it with tip ts and
       // also sets ts as MoRenTiShi on every scene.
       if (oc == "open")
       {
           data.state = true;
           data.tiShi = string.Empty;
       }
       else
       {
           data.state = false;
           data.tiShi = ts;
           foreach (OneSceneState scenedata in SceneStateLst)
           {
               scenedata.MoRenTiShi = ts;
           }
       }
    }

    public void SetHaveIntoSceneState()
    {
        string currsceneName = Main.sceneMgr.GetCurrSceneName();

        OneSceneState data = FindSceneData(currsceneName);
        if (data == null)
        {
            Debug.LogError("Not Have This Scene Name!!!!");
            return;
        }

        // Marks the current scene as visited when it is entered; no method here sets the flag back
        // to false.
        if (data.haveInto == false)
        {
            data.haveInto = true;
        }
    
    }

    private OneSceneState FindSceneData(string name)
    {
        foreach (OneSceneState data in SceneStateLst)
        {
            if (data.sceneName == name)
            {
                return data;
            }
        
        }

        return null;
    
    }

    public List<OneSceneState> GetOpenScenes()
    {
        List<OneSceneState> lst = new List<OneSceneState>();
        foreach (OneSceneState data in SceneStateLst)
        {
            if (data.haveInto)
            {
                lst.Add(data);
            }
        }
        return lst;
    }

    public void Clear()
    {
        SceneStateLst.Clear();
    }
}

/// <summary>
/// Per-scene record: state is the open flag, haveInto the visited flag, tiShi this scene's text,
/// and MoRenTiShi the text that the last closing SetOneSceneState gave to every scene.
/// </summary>
[System.Serializable]
public class OneSceneState
{
    public bool state;
    public bool haveInto;
    public string sceneName = string.Empty;
    public string tiShi = string.Empty;
    public string MoRenTiShi = string.Empty;
}
