/*
 * Keeps a single shared registry of combat barrier objects found under the scene's FightBlocks
 * node, keyed by their FightShield ID. EnterScene must run on every scene load to rebuild the
 * registry and apply each shield's Open flag. SetObstacles then switches registered barriers on or
 * off by ID.
 */
using System;
using System.Collections;
using UnityEngine;
//打斗区域管理器
public class FightAreaShield
{
	private Hashtable PengZhuangHs = new Hashtable();

    public FightAreaShield()
    {

    }

    private static FightAreaShield instance = null;
    public static FightAreaShield GetInstance()
    {
        if (null == instance)
        {
            instance = new FightAreaShield();
        }
        return instance;
    }

	// Use this for initialization
	public void EnterScene () {
		// Clearing first drops the objects registered for the previous scene.
		PengZhuangHs.Clear();
		GameObject gameobject = GameObject.Find("10_DesignLevel/FightBlocks");
		if(null != gameobject){
			// Inactive shields too: a closed one waits hidden for SetObstacles.
			Transform[] trans = gameobject.GetComponentsInChildren<Transform>(true);
			foreach(Transform t in trans){
				GameObject g = t.gameObject;
				if(g.name == "FightBlocks")
					continue;
		
				FightShield fs = g.GetComponent<FightShield>();
				// An empty or non-numeric ID reads as 0. Only IDs above zero are registered.
				if(null != fs && GameData.ReadInt(fs.ID) > 0)
                {
					if(fs.Open)
						g.SetActive(true);
                    else
                        g.SetActive(false);
		
					// A repeated ID logs an error, and the first object keeps the registration.
					if(PengZhuangHs.Contains(fs.ID)){
						Debug.LogError("this FightAreaShield ID already use:" + fs.ID);
					}
                    else{
						PengZhuangHs.Add(fs.ID,g);
                    }
				}
		
			}
		}
	}
	
	/// <summary>
	/// id may list several shield IDs joined by '-'; IDs that are not registered are ignored.
	/// </summary>
	public void SetObstacles(string id,bool states)
    {
        string[] lst = id.Split('-');
        foreach (string t in lst)
        {
            GameObject g = (GameObject)PengZhuangHs[t];
            if (g != null)
            {
                g.SetActive(states);
            }

        }
		
	}
}
