/*
 * When any collider enters this trigger, passes this object's name and the BirthPos list to the
 * level manager's StartChuanSong call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 场景传送门
/// </summary>
public class ChuanSong : MonoBehaviour
{
    public List<Transform> BirthPos;

    void OnTriggerEnter(Collider other)
    {
        Main.leveMgr.LXS.StartChuanSong(transform.name, BirthPos);
    }

}
