using UnityEngine;

// 骆英阵石板的点击: a press on the slab sinks the slab named like this object
public class LYZMouseEvent : MonoBehaviour
{
	void OnMouseDown()
	{
		Main.leveMgr.LYZ.SetMoveStone(transform.name);
	}
}
