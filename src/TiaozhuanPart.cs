/*
 * Finishes its node at once, passing the node's own nextid where the other tasks pass an empty
 * string.
 */
using UnityEngine;

public class TiaozhuanPart : Task
{
    public override void Exec(MainTaskNode taskNode)
    {
        Finish(taskNode.id,taskNode.nextid);
    }
}
