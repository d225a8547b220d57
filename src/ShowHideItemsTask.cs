/*
 * Sets the task state of one scene's treasure boxes, parsing the state number from allNodeStr and
 * using the loaded level when the node names no scene, then finishes the node.
 */
using UnityEngine;

public class ShowHideItemsTask : Task
{
    public override void Exec(MainTaskNode taskNode)
    {
        int state = int.Parse(taskNode.allNodeStr);
        if (taskNode.scenename == SceneName.Null)
        {
            Main.treasureBoxManager.SetTreasureBoxTaskState(Application.loadedLevelName, state);
        }
        else
        {
            Main.treasureBoxManager.SetTreasureBoxTaskState(taskNode.scenename.ToString(), state);
        }
        Finish(taskNode.id, string.Empty);
    }
}
