/*
 * Turns an NPC's Neck bone to a target pitch. Exec finds the bone, queues an XuanZhuanNPC for it
 * and finishes the node at once, so the task chain goes on while Update eases each queued neck
 * toward its angle over the following frames. When the queue is empty, the shakeHead task type is
 * removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShakeHeadTask : Task
{
    private float curAngle;
    private List<XuanZhuanNPC> npcList = new List<XuanZhuanNPC>();

    public override void Exec(MainTaskNode taskNode)
    {
        // 摆头部
        Transform[] existingTransforms;
        // Only the first actor with this id is turned; with none the node just finishes.
        ArrayList actorList = Main.actorMgr.GetTaskActorsFromID(int.Parse(taskNode.npcid));
        Actor actor = actorList.Count > 0 ? (Actor)actorList[0] : null;
        if (null != actor)
        {
            existingTransforms = actor.moveCtrl.GetTransform().GetComponentsInChildren<Transform>();
            Transform neck = null;
            foreach (Transform eachTransform in existingTransforms)
            {
                if (eachTransform.name == "Neck")
                {
                    neck = eachTransform;
                    break;
                }
            }
            // With no Neck bone nothing is turned.
            if (neck == null)
            {
                Debug.LogWarning("Neck is Null...... ! !");
            }
            XuanZhuanNPC npc = new XuanZhuanNPC();
            npc.npcNeck = neck;
            npc.nodeid = taskNode.id;
            npc.wantAngle = taskNode.shakeAngle;
            // localEulerAngles reports angles in 0..360, so the arrival target is normalised the
            // same way. A shakeAngle of -30 gives 330, while wantAngle stays -30 for
            // SmoothDampAngle.
            npc.localAngle = ((taskNode.shakeAngle) + 360) % 360;//y 大于零  角度是顺的
            if (neck != null)
            {
                npcList.Add(npc);
            }
        }
        if (npcList.Count == 0)
        {
            Main.taskMgr.DelTaskList(TaskNodeType.shakeHead);
        }
        Finish(taskNode.id,string.Empty);
        // 摆头部完成
    }

    public override void Update()
    {
        foreach (XuanZhuanNPC item in npcList)
        {
            // Within 0.1 degrees the neck counts as arrived. The break is required because
            // removing from the list ends the foreach, and it means necks later in the list wait
            // one frame.
            if (Mathf.Abs(item.npcNeck.localEulerAngles.x - item.localAngle) < 0.1f)
            {
                npcList.Remove(item);
                if (npcList.Count == 0)
                {
                    Main.taskMgr.DelTaskList(TaskNodeType.shakeHead);
                }
                break;
            }
            // Each neck keeps its own velocity, so necks turning at once do not affect each
            // other's damping.
            curAngle = Mathf.SmoothDampAngle(item.npcNeck.localEulerAngles.x, item.wantAngle, ref item.vel, 0.35f);
            item.npcNeck.localEulerAngles = new Vector3(curAngle, item.npcNeck.localEulerAngles.y, item.npcNeck.localEulerAngles.z);
        }   


    }
}

/// <summary>
/// Per-neck state for ShakeHeadTask. vel is passed by ref to SmoothDampAngle, which updates it
/// every frame.
/// </summary>
public class XuanZhuanNPC 
{
    public string nodeid;
    public Transform npcNeck;
    public int wantAngle;
    public int localAngle;
    public float vel;
}
