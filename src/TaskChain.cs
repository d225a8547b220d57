/*
 * Holds a BigTaskData together with a Hashtable of current task parts.
 */
using UnityEngine;
using System.Collections;

public class TaskChain
{
    public BigTaskData bigTaskData;
    public Hashtable arrCurTaskPart = new Hashtable();
}
