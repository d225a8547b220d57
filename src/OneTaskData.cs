/*
 * An asset wrapper holding one serialized BigTaskData.
 */
using System;
using UnityEngine;

[Serializable]
public class OneTaskData : ScriptableObject
{
    [SerializeField]
    public BigTaskData bigtaskdata;

}
