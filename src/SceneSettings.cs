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
