using UnityEngine;

/// <summary>
/// Secondary camera that renders a fixed-size rectangle centred on the main camera's view, shifted
/// by OffsetX and OffsetY.
/// </summary>
public class CutCamare : MonoBehaviour {
	
	Camera thisCam ;
	Camera mainCam ;
	//截图位置以及大小
	public float pixX = 50f;
	public float pixY = 50f;
	public float pixwidth = 300f;
	public float pixheight = 160f;
	//设置调整截图区域的偏移
	public float OffsetX = 10f;
	public float OffsetY = 30f;
	// Use this for initialization
	void Start () 
	{
		// Removes this camera's listener so only one AudioListener stays active in the scene.
		DestroyImmediate(transform.GetComponent<AudioListener>());
	}

    /// <summary>
    /// 角色、高度、偏移
    /// </summary>
     public void Init(Transform target, float height, float distance)
	{
		// Looks slightly above the target's feet from 1.7 units behind and 0.35 up; height and
		// distance are not used.
		Vector3 v3 = target.position + new Vector3(0,0.1f,0);
        transform.position = target.position + new Vector3(0, 0.35f, 0) + target.forward * -1.7f;
		transform.LookAt(v3);
		thisCam = transform.camera;
		mainCam = Camera.main;
	}

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        // Recomputed each frame so the rectangle stays centred when the screen size changes; with
        // a 1920x1080 main view it starts at (820, 490).
        thisCam.pixelRect = new Rect((mainCam.pixelWidth - pixwidth) / 2 +OffsetX, (mainCam.pixelHeight - pixheight) / 2 +OffsetY, pixwidth, pixheight);
    }
}
