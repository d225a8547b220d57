/*
 * A plain record pairing a task and part with a scene position.
 */
using UnityEngine;

public class MiniMapTaskPos
{
    public int TaskId;

    public int PartId;

    public string sceneName;

    public Vector3 Pos;
}
