/*
 * Applies the node's weather id to every scene listed in sceneNameLst, then finishes the node. An
 * empty list only finishes it.
 */
using UnityEngine;

public class WeatherTask : Task
{
    public override void Exec(MainTaskNode taskNode)
    {
        foreach (string sceneNodeID in taskNode.sceneNameLst)
        {
            Debug.Log("weatherId:" + taskNode.WeatherID);
            Main.sceneMgr.ChangeSceneWeather(sceneNodeID, taskNode.WeatherID);
        }
        Finish(taskNode.id,string.Empty);
    }
}
