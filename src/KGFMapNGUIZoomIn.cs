/*
 * NGUI click handler that asks the map system, if one is found, to zoom in and marks the click
 * used.
 */
using UnityEngine;

/*
 使用说明：
 1.将本脚本作为KGFMap的子物体绑定在NGUI小地图类型切换按钮上（遮罩模式下不生效）
 */

public class KGFMapNGUIZoomIn : MonoBehaviour
{
		void OnClick ()
		{
        var kGFMapSystem = KGFAccessor.GetObject<KGFMapSystem> ();
        if (kGFMapSystem != null) {
            kGFMapSystem.ZoomIn ();
            kGFMapSystem.SetClickUsed();
        }
    }
}
