/*
 * Plays a flying exit for an NPC. StarFly finds the actor, optionally attaches a trail effect to
 * its skeleton, plays the given animation and starts UpdateMove. The coroutine first lifts the
 * actor slowly, then moves it up and forward under gravity. Once vertical speed turns negative, it
 * destroys the trail and hides the actor.
 */
using UnityEngine;
using System.Collections;

public class NpcFly : MonoBehaviour
{

	// Use this for initialization
   
    private Actor playActor;
    public Transform trans;
    private bool move = false;
    public float speedZ = 5;
    private float speedY = 5.5f;
    public float gravity = 9.8f;
    public float YspeedY = 5.5f;
    public float SmoothTime = 0.3f;
    public float SmoothSpeed = 0.3f;
    private float time = 0.3f;
    private int NpcId;
    private GameObject TuoWeiObj;

	void Start () {

	}

    public void StarFly(int npcid, string aniName)
    {
        NpcId = npcid;
        // Only the first actor with this id is moved; if none is found, nothing happens.
        ArrayList lstRes = Main.actorMgr.GetActorsFromID(npcid);
        if (lstRes.Count > 0)
        {
            playActor = (Actor)lstRes[0];
        }
        else
        {
            return;
        }
        trans = playActor.moveCtrl.GetTransform();
        // Only these two NPC ids get a trail prefab.
        if (npcid == 20100)
        {
            TuoWeiObj = (GameObject)Instantiate(Resources.Load("Prefabs/Role/RoleTrail/B001_Trail"));
        }
        else if (npcid == 21300)
        {
             TuoWeiObj = (GameObject)Instantiate(Resources.Load("Prefabs/Role/RoleTrail/B013_Trail"));
        }

        if (TuoWeiObj != null)
        {
            // The trail goes on the Bip01 bone, or on Bip001 if Bip01 is missing, with its local
            // scale, rotation and position reset.
            TuoWeiObj.transform.parent = trans.FindChild("Bip01");
            if (TuoWeiObj.transform.parent == null)
            {
                TuoWeiObj.transform.parent = trans.FindChild("Bip001");
            }
            TuoWeiObj.transform.localScale = Vector3.one;
            TuoWeiObj.transform.localEulerAngles = Vector3.zero;
            TuoWeiObj.transform.localPosition = Vector3.zero;
        }
        
        
        
        speedY = YspeedY;
        move = true;

        time = SmoothTime;
        playActor.aniCtrl.Play(aniName);
        StartCoroutine(UpdateMove());
    }

    IEnumerator UpdateMove()
    {
        while (move)
        {
            
            //smooth
            if (time > 0)
            {
                trans.Translate(new Vector3(0, SmoothSpeed * Time.deltaTime, 0), Space.Self);
                time -= Time.deltaTime;
            }
            else
            {
                // With YspeedY 5.5 and gravity 9.8, vertical speed reaches zero after about 0.56 s
                // of this phase, so the whole rise lasts that long plus the 0.3 s lift.
                speedY -= Time.deltaTime * gravity;
                trans.Translate(new Vector3(0, speedY * Time.deltaTime, speedZ * Time.deltaTime), Space.Self);
            }

            // This test runs every frame, so a negative YspeedY ends the flight on the first
            // frame.
            if (speedY < 0)
            {
                move = false;
                if (playActor != null)
                {
                    if (TuoWeiObj != null)
                    {
                        Destroy(TuoWeiObj);
                    }
                    Main.actorMgr.HideActor(NpcId);
                }
            }
            yield return 0;
        }
    }

	// Update is called once per frame
	void Update () {
	}
}
