/*
 * NGUI click handler that flips the map system's full-screen state and marks the click as used;
 * its button hides itself when it wakes.
 */
using UnityEngine;

/*
 使用说明：
 1.将本脚本作为KGFMap的子物体绑定在NGUI全屏化按钮上
 */

public class KGFMapNGUIFullscreen : MonoBehaviour
{
		void OnClick ()
		{
        var kGFMapSystem = KGFAccessor.GetObject<KGFMapSystem> ();
        if( kGFMapSystem != null)
        {
            kGFMapSystem.SetFullscreen(!kGFMapSystem.GetFullscreen());
            kGFMapSystem.SetClickUsed();
        }
    }

    /// <summary>
    /// NGUI打包后不能勾选Init Clicked State 故将全屏化按钮关闭
    /// </summary>
    void Awake()
    {
        this.transform.gameObject.SetActive(false);
    }
}
