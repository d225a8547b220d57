// Stand-in for the camera image effects (motion blur, depth of field, colour correction): they hold their settings; there is no renderer.
using UnityEngine;

public class CameraMotionBlur : MonoBehaviour
{
	public float velocityScale = 0.375f;
	public float minVelocity = 0.1f;
	public float maxVelocity = 8f;
}

public class MotionBlur : MonoBehaviour
{
	public float blurAmount = 0.8f;
}

public class DepthOfFieldScatter : MonoBehaviour
{
	public float focalLength = 10f;
	public float focalSize = 0.05f;
	public float aperture = 11.5f;
	public float maxBlurSize = 2f;
	public Transform focalTransform;
}

public class ColorCorrectionCurves : MonoBehaviour
{
	public float saturation = 1f;
}
