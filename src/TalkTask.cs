/*
 * Runs a talk node, first turning NPCs to face a speaker when the node lists any. Exec rotates
 * each actor in npcids toward npcid1 and each actor in npcids2 toward npcid2, queuing a MoveActor
 * for every turn. Update waits for each rotation to end, snaps the actor to the exact angle and,
 * once the queue is empty, starts the talk and drops the Talk task type. An active break at any
 * point goes to JumpJuQing, which snaps every queued actor, clears the queue and finishes the node
 * without the talk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TalkTask : Task
{
    private MainTaskNode curTaskNode;
    private float angleCha;
    private List<MoveActor> moveList = new List<MoveActor>();

    public override void Exec(MainTaskNode taskNode)
    {
        curTaskNode = taskNode;

        Main.talkMgr.curID = taskNode.id;
        Main.talkMgr.SetEndTalkMsg(curTaskNode.talkList);
        // With no actors to turn, the talk starts at once, or under a break the node finishes
        // without it.
        if (taskNode.npcids == string.Empty)
        {
            if (Main.taskMgr.breakTaskCs.getBreakType() != BreakTaskType.None)
            {
                Finish(taskNode.id,string.Empty);
            }
            else
            {
                Main.talkMgr.StarTalk(taskNode.id, taskNode.nextid, taskNode.npcid,
                                      taskNode.talkList, taskNode.allNodeStr2);
            }
        }
        else
        {
            moveList.Clear();
            Actor mubiaoObj = null;
            // Only the first actor found for each id is used.
            ArrayList mulist = Main.actorMgr.GetTaskActorsFromID(int.Parse(taskNode.npcid1));
            if (mulist.Count > 0)
            {
                mubiaoObj = (Actor) mulist[0];
            }
            else
            {
                Debug.LogError("not have NPC ID:" + taskNode.npcid1);
            }
            string[] npcidslst = taskNode.npcids.Split('-');
            foreach (string i in npcidslst)
            {
                Actor moveTart = null;
                ArrayList movelst = Main.actorMgr.GetTaskActorsFromID(int.Parse(i));
                if (movelst.Count > 0)
                {
                    moveTart = (Actor) movelst[0];
                }
                else
                {
                    Debug.LogError("not have NPC ID:" + i);
                }
                Vector3 v1 = mubiaoObj.moveCtrl.GetTransform().position - moveTart.moveCtrl.GetTransform().position;
                // Zeroing y makes the look rotation yaw only: a target 5 units along +x gives
                // euler angles (0, 90, 0).
                v1.y = 0;
                Quaternion mQ = new Quaternion();
                mQ.SetLookRotation(v1);
                MoveActor node = new MoveActor();
                node.mudiAngle = mQ.eulerAngles;
                node.actor = moveTart;
                moveList.Add(node);
                // Rotate starts a turn, which Update polls through IsRotating.
                moveTart.moveCtrl.Rotate(node.mudiAngle);
            }

            if (taskNode.npcids2 != string.Empty)
            {
                Actor mubiaoObj2 = (Actor) Main.actorMgr.GetActorsFromID(int.Parse(taskNode.npcid2))[0];
                string[] npcidslst2 = taskNode.npcids2.Split('-');
                foreach (string i in npcidslst2)
                {
                    Actor moveTart = (Actor) Main.actorMgr.GetTaskActorsFromID(int.Parse(i))[0];
                    Vector3 v1 = mubiaoObj2.moveCtrl.GetTransform().position - moveTart.moveCtrl.GetTransform().position;
                    v1.y = 0;
                    Quaternion mQ = new Quaternion();
                    mQ.SetLookRotation(v1);
                    MoveActor node = new MoveActor();
                    node.mudiAngle = mQ.eulerAngles;
                    node.actor = moveTart;
                    moveList.Add(node);
                    moveTart.moveCtrl.Rotate(node.mudiAngle);
                }
            }

            // The break check comes after queuing, so JumpJuQing can snap the actors to their
            // final facing.
            if (Main.taskMgr.breakTaskCs.getBreakType() != BreakTaskType.None)
            {
                JumpJuQing();
            }
        }
    }

    public override void Update()
    {
        if (Main.taskMgr.breakTaskCs.getBreakType() != BreakTaskType.None)
        {
            JumpJuQing();
            return;
        }
        foreach (MoveActor item in moveList)
        {
            Actor actor = item.actor;
            // Only one finished actor is handled per frame. The break after Remove is needed
            // because removing from moveList ends the foreach.
            if (!actor.moveCtrl.IsRotating())
            {
                actor.moveCtrl.SetAngle(item.mudiAngle);
                moveList.Remove(item);
                if (moveList.Count == 0)
                {
                    // The talk starts only after the last actor finishes turning.
                    Main.talkMgr.StarTalk(curTaskNode.id, curTaskNode.nextid, curTaskNode.npcid,
                                          curTaskNode.talkList, curTaskNode.allNodeStr2);
                    Main.taskMgr.DelTaskList(TaskNodeType.Talk);
                }
                break;
            }
        }
    }

    private void JumpJuQing()
    {
        foreach (MoveActor item in moveList)
        {
            Actor actor = item.actor;
            actor.moveCtrl.SetAngle(item.mudiAngle);
        }
        moveList.Clear();
        Main.taskMgr.DelTaskList(TaskNodeType.Talk);
        Finish(curTaskNode.id,string.Empty);
    }
}
