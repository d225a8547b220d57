using UnityEngine;
using System;
using Object = UnityEngine.Object;
using System.Collections;
using Ionic.Zip;
/// <summary>
/// Environment(Terrain Setting) allows user to adjust trees, ambient sounds, ambient particle effect etc.
/// 
/// Scene monitors all changes, when change happens, scene will automatically retrieve all environment settings.
/// </summary>
public class SceneSettings
{
    public bool sceneInitialized;  

    /// <summary>
    /// Each value here is read from the xml node named in its comment. The node names must match
    /// the xml exactly.
    /// </summary>
    public float detailObjectDistance;      // node in our xml = d1, this node control the range of detial objects(mainly grass)
    public float detailObjectDensity;       // node in our xml = d2, this node control density of grass
    public float treeDistance;              // node in our xml = t1, this node controls billboard start distance, we also need to enlarge farest shadow distance to see shadows from tree
    public float nearTerrainPixelError;     // node in our xml = t2, higher this number, coarser mesh
    public float terrainTreesBillboardStart;// node in our xml = t3, the distance where Terrain will switch to billboards (2D images, both terrain tree resolution and its meshes should be set correctly)
    public int maxMeshTrees;                // node in our xml = t4, number of trees which are displayed as meshes. Higher the number, more the mesh trees shown nearby

    public int heightmapMaximumLOD;         // node in our xml = h1, LOD setting                                
}

public class AmbientParticleSettings
{
    public float minSize;               // node in our xml = p1
    public float maxSize;               // node in our xml = p2
    public float minEmission;           // node in our xml = p3
    public float maxEmission;           // node in our xml = p4
}



/// <summary>
/// strDisplayName starts as an empty string rather than null, so it can be compared or concatenated
/// before it is assigned.
/// </summary>
public class SceneDoorInfo
{
    public GameObject obj;
    public string strDisplayName = string.Empty;
}

/// <summary>
/// The Serializable attribute lets .NET and Unity serializers include instances of this class.
/// </summary>
[System.Serializable]
public class SceneContent
{
    public string name;

    public ArrayList allNpcs;

    public ArrayList allTreasureBox;

    public int weather;                     // 0: normal, 1: rain, 2: fog, 3: snow
}
