/*
 * Pairs a scene object with its display name, empty by default.
 */
using UnityEngine;

public class SceneDoorInfo
{
    public GameObject obj;
    public string strDisplayName = string.Empty;
}
