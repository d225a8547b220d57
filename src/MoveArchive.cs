/*
 * Holds a serializable snapshot of an actor's position, rotation quaternion and move type.
 */
using UnityEngine;

[System.Serializable]
public class MoveArchive
{
    public float posX;
    public float posY;
    public float posZ;

    public float rotX;
    public float rotY;
    public float rotZ;
    public float rotW;

	public ActorMoveType	eMoveType;
}
