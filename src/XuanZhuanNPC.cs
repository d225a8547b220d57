using UnityEngine;

public class XuanZhuanNPC 
{
    public string nodeid;
    public Transform npcNeck;
    public int wantAngle;
    public int localAngle;
    public float vel;
}
