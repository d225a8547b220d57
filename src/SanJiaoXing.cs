/*
 * Draws a flat fan-shaped mesh on a separate "sanXing" object. While drawing is on, each frame
 * rebuilds it with radius distance and angle angleFan, split into step-degree triangles. It then
 * places the mesh just above the player with the player's rotation. GetEvent supplies the player,
 * the range and the on/off flag; when off, the mesh is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 扇舞和投掷攻击范围计算
/// </summary>
public class SanJiaoXing : MonoBehaviour {
    /// <summary>
    /// 玩家
    /// </summary>
    private Transform Player;
    private bool HuiZhi = false;
    private Vector3 basePoint, lookPoint;
    private int triangleNum;
    //半张角度
    private int halfAngle;
    private int angleFan = 60;
    private float distance = 3;
    /// <summary>
    /// Degrees covered by each triangle of the fan.
    /// </summary>
    private int step = 2;

    private GameObject fan;
    private List<Vector3> LeftPointLst = new List<Vector3>();
    private List<Vector3> RightPointLst = new List<Vector3>();
    private Mesh mesh;
    private MeshFilter filter;

    void Start ()
    {
        //原点
        basePoint = Vector3.zero;

        // The fan is a root object, not a child, so Update positions it explicitly every frame.
        fan = new GameObject("sanXing");

        filter = (MeshFilter)fan.AddComponent(typeof(MeshFilter));
        fan.AddComponent(typeof(MeshRenderer));
        mesh = new Mesh();
        filter.mesh = mesh;
    }

    public void SetPlayer(Transform player)
    {
        Player = player;
    }
    /// <summary>
    /// 设置范围
    /// </summary>
    /// <param name="tdistance"></param>
    /// <param name="angle"></param>
    public void SetDistanceAngle(float tdistance,int angle)
    {
        distance = tdistance;
        angleFan = angle;
    }

    /// <summary>
    /// 设置是否显示
    /// </summary>
    /// <param name="huizhi"></param>
    public void SetHuiZhi(bool huizhi)
    {
        HuiZhi = huizhi;
    }

	void Update ()
    {
        if(!HuiZhi)
        {
            mesh.Clear();
            return;
        }

        // Zero or negative values would give no triangles or a divide by zero, so nothing is
        // rebuilt.
        if (distance <= 0 || step <= 0 || angleFan <= 0) return;

        if (Player == null) return;
        lookPoint = transform.position + transform.forward * distance;

        // Integer division: 60° with step 2 gives halfAngle 30 and 30 triangles, with rim points
        // from -30° to +30°. 45° gives 22 and 22, so only -22° to +22° (44°) is drawn.
        halfAngle = angleFan / 2;
        triangleNum = angleFan / step;

        LeftPointLst.Clear();
        LeftPointLst.Add(basePoint);

        for (int i = 0; i < triangleNum + 1; i++)
        {
            //半张角度从-halfAngle向右偏移
            float tempAngles = -halfAngle + step * i;
            // Sin goes to x and cos to z, so 0° points along local forward and positive angles
            // turn toward +x.
            Vector3 tempVerticals = new Vector3(Mathf.Sin(Mathf.PI * tempAngles / 180) * distance, 0,
                Mathf.Cos(Mathf.PI * tempAngles / 180) * distance) + basePoint;
            LeftPointLst.Add(tempVerticals);
        }

        mesh.Clear();
        Vector3[] pVerticalts = new Vector3[LeftPointLst.Count];
        for (int i = 0, length = LeftPointLst.Count; i < length; ++i)
        {
            pVerticalts[i] = LeftPointLst[i];
        }

        // After Clear, vertices are set before triangles, so every new index refers to an existing
        // vertex.
        mesh.vertices = pVerticalts;

        int[] triangles = new int[triangleNum * 3];
        for (int i = 0; i < triangleNum; i++)
        {
            // Each triangle fans from the centre vertex 0 to two neighbouring rim vertices.
            triangles[i * 3] = 0;
            triangles[i * 3 + 1] = i + 1;
            triangles[i * 3 + 2] = i + 2;
        }

        mesh.triangles = triangles;

        // Lifted 0.1 above the player so the flat fan is not drawn inside the ground.
        fan.transform.position = Player.position + new Vector3(0, 0.1f, 0);
        fan.transform.rotation = Player.rotation;
        
    }
}
