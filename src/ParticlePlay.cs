/*
 * Plays one story particle effect at a time under a given parent. Start loads only the prefabs
 * that belong to the currently loaded scene, so Play works only for names whose prefab was loaded
 * here. Each Play destroys the previous effect before creating the next, then zeroes its local
 * position and rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticlePlay : MonoBehaviour {
    /// <summary>
    /// Folder under a Resources directory that holds the particle prefabs.
    /// </summary>
    string path = "Prefabs/SpecialStory/Particle";
    GameObject curParticle;
    UnityEngine.Object mengji;
    UnityEngine.Object xuli;
    UnityEngine.Object xuzhong;
    UnityEngine.Object RJZBJineng3;
    UnityEngine.Object RJZBJineng4;
    UnityEngine.Object DaDou_E;
    static Dictionary<string,int> acr;
	// Use this for initialization
	void Start () {
        // Scenes not named here load no prefabs.
        string name = Application.loadedLevelName;
        if (name == "CuiYanMen")
        {
            mengji = Resources.Load(path + "/B007mengji_E");
            xuli = Resources.Load(path + "/B007xuli_E");
            xuzhong = Resources.Load(path + "/B007xuzhong_E");
        }
        else if(name == "RongJinZongBu"){
            RJZBJineng3 = Resources.Load(path + "/A002jineng3JQ_E");
            RJZBJineng4 = Resources.Load(path + "/A002jineng4JQ_E");
            if(RJZBJineng3 == null)
            {
                Debug.LogError("RJZBJineng3 is null");
            }
            if (RJZBJineng4 == null)
            {
                Debug.LogError("RJZBJineng4 is null");
            }
        }
        else if (name == "TianRenJiaoZongTan")
        {
            DaDou_E = Resources.Load(path + "/dadou_E");
        }
	}
    /// <summary>
    /// PtParent must be non-null for every name except dadou_E.
    /// </summary>
    public void Play(string particleName, GameObject PtParent) {
        if (curParticle != null)
        {
            Destroy(curParticle);
        }
        // Names not listed here create no new instance.
        switch(particleName)
		{
            case "B007mengji_E":
                curParticle = (GameObject)Instantiate(mengji);
                curParticle.transform.parent = PtParent.transform;
                break;
            case "B007xuli_E":
                curParticle = (GameObject)Instantiate(xuli);
                curParticle.transform.parent = PtParent.transform;
                break;
            case "B007xuzhong_E":
                curParticle = (GameObject)Instantiate(xuzhong);
                curParticle.transform.parent = PtParent.transform;
                break;
            case "A002jineng3JQ_E":
                curParticle = (GameObject)Instantiate(RJZBJineng3);
                curParticle.transform.parent = PtParent.transform;
                break;
            case "A002jineng4JQ_E":
                curParticle = (GameObject)Instantiate(RJZBJineng4);
                curParticle.transform.parent = PtParent.transform;
                break;
            // This one is not parented, so zeroing its local position and rotation puts it at the
            // world origin with no rotation.
            case "dadou_E":
                curParticle = (GameObject)Instantiate(DaDou_E);
                break;
		}
        if (curParticle != null)
        {
            // Puts the effect at the parent's pivot, with the parent's orientation.
            curParticle.transform.localPosition = Vector3.zero;
            curParticle.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            Debug.LogError("Story Particle null !!");
        }
    }
}
