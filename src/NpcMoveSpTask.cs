/*
 * Moves a task node's NPC forward a set distance and then advances the task. StartMove reads
 * speed, distance and animation from the node. UpdateMove then drives the actor's
 * CharacterController each frame: a brief slow start at SmoothSpeed, then the node's speed, with
 * gravity added while the actor is airborne. When the distance is reached, it clears any pending
 * break type and calls GoNext for the node.
 */
using UnityEngine;
using System.Collections;

public class NpcMoveSpTask : MonoBehaviour
{

    // Use this for initialization
    public float YspeedZ = 5;
    private float speedZ = 0;
    public float gravity = 9.8f;
    private Actor playActor;
    public Transform trans;
    private bool move = false;
    public float SmoothTime = 0.3f;
    public float SmoothSpeed = 0.3f;
    private float time = 0.3f;
    private int NpcId;
    private CharacterController controlCs;
    private Vector3 moveDir;
    public float moveDistance = 5;
    private float curMoveDistance = 0;
    private MainTaskNode curNode;
    private string taskid = string.Empty;
    public string moveAni = string.Empty;

    void Start()
    {

    }

    public void StartMove(MainTaskNode node)
    {
         taskid = string.Empty;
        curNode = node;
        // A node with no numeric NPC id skips the move and advances at once; a non-zero id is
        // expected to match at least one actor.
        int npcid = GameData.ReadInt(node.npcid);
        if (npcid != 0)
        {
            ArrayList lstRes = Main.actorMgr.GetActorsFromID(npcid);
            playActor = (Actor)lstRes[0];
        }

        else
        {
            Main.taskMgr.GoNext(curNode.id,string.Empty);
            return;
        }


        trans = playActor.moveCtrl.GetTransform();
        if (trans != null)
        {
            controlCs = trans.GetComponent<CharacterController>();
        }
        else
        {
            // If the actor has no transform, the move is skipped and the task advances at once.
            Main.taskMgr.GoNext(curNode.id,string.Empty);
            return;
        }
        

        speedZ = 0;
        curMoveDistance = 0;
        YspeedZ = node.speed;
        taskid = node.id;
        move = true;
        time = SmoothTime;
        moveDistance = node.allNodeFloat;
        playActor.aniCtrl.Play(curNode.ani);
        StartCoroutine(UpdateMove());
    }

    IEnumerator UpdateMove()
    {
        while (move)
        {

            //smooth
            if (time > 0)
            {
                speedZ = SmoothSpeed * Time.deltaTime;
                time -= Time.deltaTime;
            }
            else
            {
                // speedZ is the distance for this frame, already scaled by deltaTime.
                speedZ = YspeedZ * Time.deltaTime;
            }

            moveDir = trans.forward;
            moveDir *= speedZ;

            if (!controlCs.isGrounded)
            {
                moveDir -= new Vector3(0, gravity * Time.deltaTime, 0);
            }
            controlCs.Move(moveDir);
            // Distance counts only the forward step, not gravity or collision slowdown. Example:
            // the 0.3 s start at SmoothSpeed 0.3 adds 0.09, then speed 2 for one second adds 2
            // more.
            curMoveDistance += speedZ;
            if (curMoveDistance >= moveDistance)
            {
                move = false;
                if (taskid != string.Empty)
                {
                     // A pending break type is reset to none before advancing, so the next node
                     // starts without it.
                     if (Main.taskMgr.breakTaskCs.getBreakType() != BreakTaskType.none)
                        {
                        Main.taskMgr.breakTaskCs.SetBreakType(BreakTaskType.none);
                     }
                     Main.taskMgr.GoNext(taskid, string.Empty);
                }
            }
               
            yield return 0;
        }

    }
    // Update is called once per frame
    void Update()
    {
    }
}
