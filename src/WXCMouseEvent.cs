using UnityEngine;

// 五仙池雕像的点击: a click turns the statue named like this object
public class WXCMouseEvent : MonoBehaviour
{
	public void LeftClicked()
	{
		Main.leveMgr.WXC.DiaoXiangMove(transform.name);
	}
}
