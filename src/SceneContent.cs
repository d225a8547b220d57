/*
 * Serializable record of a scene's name, weather code and untyped NPC and treasure-box lists.
 */
using System.Collections;

[System.Serializable]
public class SceneContent
{
    public string name;

    public ArrayList allNpcs;

    public ArrayList allTreasureBox;

    public int weather;                     // 0: normal, 1: rain, 2: fog, 3: snow
}
