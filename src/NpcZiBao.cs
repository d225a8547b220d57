/*
 * Launches an NPC, found by id, in a short rise followed by a gravity arc along world Z, and hides
 * it when its animation nearly ends. StarFly resolves the actor, resets the motion state and
 * starts the UpdateMove coroutine. Each frame the coroutine counts down the animation and effect
 * timers and moves the actor's transform. The effect prefab loaded in Start is spawned once, when
 * texiaoTime runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NpcZiBao : MonoBehaviour
{
	Actor playActor;
	public Transform trans;
	private bool move;
	public float speedZ = 5;
    private float speedY = 5.5f;
    public float gravity = 9.8f;
	public float YspeedY = 5.5f;
    public float SmoothTime = 0.3f;
    public float SmoothSpeed = 0.3f;
    private float time = 0.3f;
    public float MaxMoveDistance = 7.5f;
    /// <summary>
    /// Seconds after StarFly until the effect prefab is spawned; it only counts down while the
    /// animation timer runs, and a value of zero or less spawns nothing.
    /// </summary>
    public float texiaoTime;
    private int NpcId;
    private float AniTime;
    /// <summary>
    /// Z distance covered so far; horizontal motion stops once it reaches MaxMoveDistance, e.g. 7.5
    /// at speedZ 5 is 1.5 s of arc.
    /// </summary>
    private float curMoveDistance;
    private float curMoveSpeedZ;
    GameObject ziBaoEffects;
    // Use this for initialization
    void Start()
    {
        ziBaoEffects = (GameObject)Resources.Load("Prefabs/SpecialStory/Particle/zibao_E");
    }
	public void StarFly(int npcid,string aniName)
	{
        NpcId = npcid;
        ArrayList playerActors = Main.actorMgr.GetActorsFromID(npcid);
        if (playerActors.Count > 0)
        {
            playActor = (Actor)playerActors[0];           
        }
        else { return; }   
        trans = playActor.moveCtrl.GetTransform();

        speedY = YspeedY;
        curMoveDistance = 0;
		move = true;
        time = SmoothTime;
        // Counts down from 0.5 s less than the value PlayAni returns, so the NPC is hidden that
        // much earlier; a clip shorter than that hides it at once.
        AniTime = Mathf.Max(0f, playActor.aniCtrl.PlayAni(aniName, false) - 0.5f);
        StartCoroutine(UpdateMove());
	}
	 IEnumerator UpdateMove()
	{
        while (move)
		{
            if (AniTime >= 0)
            {
                AniTime -= Time.deltaTime;
                if (AniTime <= 0)
                {
                    move = false;
                    if (playActor != null)
                    {
                        Main.actorMgr.HideActor(NpcId);
                    }
                }
                Debug.Log("teixiaoshijian:" + texiaoTime);
                if (texiaoTime > 0)
                {
                    texiaoTime -= Time.deltaTime;
                    if (texiaoTime <= 0 && ziBaoEffects != null)
                    {
                        GameObject ZibaoClone = (GameObject)Instantiate(ziBaoEffects);
                        // One unit above the actor and half a unit behind its facing.
                        ZibaoClone.transform.position = trans.position + new Vector3(0, 1, 0) + (trans.forward * -0.5f);
                    }
                }
            }
            if (curMoveDistance < MaxMoveDistance)
            {
                if (time > 0)
                {
                    trans.Translate(0, SmoothSpeed * Time.deltaTime, 0, Space.World);
                    time -= Time.deltaTime;
                }
                else
                {
                    // Vertical speed starts at YspeedY and drops by gravity every second, so with
                    // 5.5 and 9.8 the NPC peaks about 0.56 s into the arc.
                    speedY -= Time.deltaTime * gravity;
                    curMoveSpeedZ = speedZ * Time.deltaTime;
                    curMoveDistance += curMoveSpeedZ;

                    trans.Translate(0, speedY * Time.deltaTime, curMoveSpeedZ, Space.World);
                }
            }
			yield return 0;
		}
	}
    void Update()
    {

    }
}
