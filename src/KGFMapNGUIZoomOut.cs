/*
 * NGUI click handler that asks the map system, if one is found, to zoom out and marks the click
 * used.
 */
using UnityEngine;

/*
 使用说明：
 1.将本脚本作为KGFMap的子物体绑定在放大图场景的返回Collider身上。
 */

public class KGFMapNGUIZoomOut : MonoBehaviour
{
		void OnClick ()
		{
        var kGFMapSystem = KGFAccessor.GetObject<KGFMapSystem> ();
        if (kGFMapSystem != null) {
            kGFMapSystem.ZoomOut ();
            kGFMapSystem.SetClickUsed();
        }
    }
}
