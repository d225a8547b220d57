/*
 * NGUI click handler that toggles the map system's static mode, if one is found, and marks the
 * click as used.
 */
using UnityEngine;

/*
 使用说明：
 1.将本脚本作为KGFMap的子物体绑定在NGUI静态化按钮上
 */

public class KGFMapNGUILock : MonoBehaviour
{
		void OnClick ()
		{
        var kGFMapSystem = KGFAccessor.GetObject<KGFMapSystem> ();
        if (kGFMapSystem != null) {
            kGFMapSystem.SetModeStatic(!kGFMapSystem.GetModeStatic());
            kGFMapSystem.SetClickUsed();
        }
    }
}
