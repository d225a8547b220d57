/*
 * Timed task node. Exec queues a copy of the node's id and times, optionally starting a screen
 * fade, and Update counts each queued time down by frame time and advances that node when it
 * reaches zero. While a break is active, new nodes are skipped straight to the next one, and any
 * already queued are flushed at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenOrTimeTask : Task
{
    private List<MainTaskNode> nodelist = new List<MainTaskNode>();

    public override void Exec(MainTaskNode taskNode)
    {
        // Under a break, the node advances immediately without being queued or fading the screen.
        if(Main.taskMgr.breakTaskCs.getBreakType() != BreakTaskType.None )
        {
            Main.taskMgr.GoNext(taskNode.id,string.Empty);
            return;
        }

        MainTaskNode node = new MainTaskNode();
        node.id = taskNode.id;
        node.times = taskNode.times;
        nodelist.Add(node);
        if(taskNode.screenAph)
        {
            Main.sceneMgr.SetInOutPara(taskNode.darktimes, true, taskNode.Inbackspeed, taskNode.OutBackspeed, taskNode.addbackspeed, taskNode.subbackspeed);//发出调用黑屏的时间
        }
    }

    public override void Update()
    {
        int count = nodelist.Count;
        if(Main.taskMgr.breakTaskCs.getBreakType() != BreakTaskType.None )
        {
            // The copy is iterated because each node is removed from nodelist inside the loop.
            List<MainTaskNode> nodeListClone = new List<MainTaskNode>();
            nodelist.ForEach(i =>
            {
                nodeListClone.Add(i);
            });
            Main.sceneMgr.ResetBackTime();
            Main.taskMgr.DelTaskList(TaskNodeType.screenOrtime);
            foreach(MainTaskNode item in nodeListClone)
            {
                Main.taskMgr.GoNext(item.id,string.Empty);
                nodelist.Remove(item);
            }
            return;
        }
        // count is refreshed after RemoveAt and i steps back, so the node that slides into slot i
        // is counted down in the same frame.
        for(int i =0;i<count;i++)
        {
            // A node whose times starts negative is never counted down or advanced.
            if(nodelist[i].times >= 0)
            {
                nodelist[i].times -= Time.deltaTime;
                if(nodelist[i].times <= 0)
                {
                    string id = nodelist[i].id;
                    nodelist.RemoveAt(i);
                    i--;
                    count = nodelist.Count;
                    // When the last node leaves the queue, the screenOrtime task type is dropped
                    // before that node advances.
                    if (count <= 0)
                        Main.taskMgr.DelTaskList(TaskNodeType.screenOrtime);
                    Main.taskMgr.GoNext(id,string.Empty);
                }
            }
        }         
    }
}
