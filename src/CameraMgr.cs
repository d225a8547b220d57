/*
 * Finds the scene's main camera and look-at object, caches the camera's components and passes
 * calls on to them. View mode and camera animations go to MainGameCamera and TaskCameraControl,
 * depth of field and the two motion blurs are switched and tuned directly, and shakes go to
 * HandleShakeCamera. EnterScene must run before the other methods, because it fills every cached
 * field they use except the shake handler. A snapshot built by getCameraData and handed to
 * setCameraData is applied only by the next EnterScene, after the components are initialised.
 */
using UnityEngine;
using JsonFx.Json;

public class CameraMgr : MonoBehaviour
{
    //相机
    GameObject nearCamera;

    //看向对象
    GameObject targetLookAt;

    //镜头间平滑过渡组件
    public MainGameCamera mainCameraCS;

    //相机脚本
    private TaskCameraControl taskCameraCtr;

    //相机数据
    private CameraArchive archiveData;

    //景深组件
    private DepthOfFieldScatter depthScript;

    private CameraMotionBlur cameraMotionBlur;

    private MotionBlur motionBlur;

    HandleShakeCamera shakeCameraHandle;

    public NearCamera nearCameraCS;

    //移动跟踪对象
    private MoveLookAtTrget moveTatgetLookAt;

    public bool isset = false;

    public void EnterScene()
    {
        isset = false;
        // The scene needs an active object tagged MainCamera and an object named targetLookAt; if
        // either is missing, the component lookups below throw a NullReferenceException.
        nearCamera = GameObject.FindWithTag("MainCamera");
        targetLookAt = GameObject.Find("targetLookAt");

        //游戏相机赋值
        Main.GameMainCamera = nearCamera;
        //镜头间平滑过渡组件赋值
        mainCameraCS = nearCamera.GetComponent<MainGameCamera>();
        //组件赋值
        taskCameraCtr = nearCamera.GetComponent<TaskCameraControl>();
        taskCameraCtr.EnterScene();
        //景深组件赋值
        depthScript = nearCamera.GetComponent<DepthOfFieldScatter>();
        //模糊组件赋值
        cameraMotionBlur = nearCamera.GetComponent<CameraMotionBlur>();

        motionBlur = nearCamera.GetComponent<MotionBlur>();
        //移动对象赋值
        moveTatgetLookAt = targetLookAt.GetComponent<MoveLookAtTrget>();

        nearCameraCS = nearCamera.GetComponent<NearCamera>();

        // Both controllers are initialised before the camera is aimed at the look-at transform and
        // before any saved state is applied, so a restored view mode lands on an initialised
        // MainGameCamera.
        mainCameraCS.Init();
        moveTatgetLookAt.init();

        nearCameraCS.SetTargetLookAt(targetLookAt.transform);

        nearCameraCS.SetCameraBehide();

        // A pending snapshot is applied once and then dropped, so a later EnterScene without a new
        // setCameraData keeps the placement the components give. The four rotation floats go
        // straight back into a Quaternion, as getCameraData read them, so the rotation round-trips
        // unchanged.
        if (this.archiveData != null)
        {
            mainCameraCS.SetCameraView(this.archiveData.mode);
            this.nearCamera.transform.position = new Vector3(this.archiveData.posX, this.archiveData.posY, this.archiveData.posZ);
            this.nearCamera.transform.rotation = new Quaternion(this.archiveData.rotX, this.archiveData.rotY, this.archiveData.rotZ, this.archiveData.rotW);
            this.archiveData = null;
        }
    }

    public void setDepthDistance(float focus,float focalsize,float aperture,float maxblur){

        // The fields are written only if the camera had a DepthOfFieldScatter at EnterScene;
        // otherwise the call does nothing. focus is stored as the focal length.
        if (depthScript!=null)
        {
            depthScript.focalLength = focus;
            depthScript.focalSize = focalsize;
            depthScript.aperture = aperture;
            depthScript.maxBlurSize = maxblur;
        }
    }

    public void startDepthView(bool flag)
    {
        if (depthScript!= null)
        {
            depthScript.enabled = flag;
        }
    }

    public void setFocusObj(Transform tf ,float focalsize, float aperture, float maxblur) {

        if (depthScript != null)
        {
            // Sets the focal transform; the focalLength written by setDepthDistance is not
            // touched.
            depthScript.focalTransform = tf;
            depthScript.focalSize = focalsize;
            depthScript.aperture = aperture;
            depthScript.maxBlurSize = maxblur;
        }
    }

    public void OpenCamMotionBlur(float degree ,float minBlur,float maxBlur)
    {
        // Opening enables the component and writes its three velocity settings together; closing
        // only disables it, so the settings stay for the next open.
        if (cameraMotionBlur != null)
        {
            cameraMotionBlur.enabled = true;
            cameraMotionBlur.velocityScale = degree;
            cameraMotionBlur.minVelocity = minBlur;
            cameraMotionBlur.maxVelocity = maxBlur;
        }
    }

    public void CloseCamMotionBlur()
    {
        if (cameraMotionBlur != null)
        {
            cameraMotionBlur.enabled = false;
        }
    }

    public void OpenMotionBlur(float degree)
    {
        if (motionBlur != null)
        {
            motionBlur.enabled = true;
            motionBlur.blurAmount = degree;
        }
    }

    public void CloseMotionBlur()
    {
        if (motionBlur != null)
        {
            motionBlur.enabled = false;
        }
    }

    public void ResetTarget()
    {
        // Calls the static NearCamera.ResetViewAngle rather than the cached nearCameraCS, so it
        // does not depend on EnterScene having run.
        NearCamera.ResetViewAngle(1);
    }

    private void SetCameraNotViewLayer()
    {

    }

    /// <summary>
    /// 是设置相机视角
    /// </summary>
	public void SetCameraV(CameraMode mode)
	{
        // These view and animation wrappers have no null guard and need EnterScene to have set
        // mainCameraCS and taskCameraCtr.
        mainCameraCS.SetCameraView(mode);
	}


    /// <summary>
    /// 获取当前相机模式
    /// </summary>
	public CameraMode GetCameraV()
	{
        return mainCameraCS.GetCameraView();
	}

    /// <summary>
    /// 播放相机动画
    /// </summary>
	public void PlayCameraAni(string name, string cid)
	{
        taskCameraCtr.PlayCameraAni(name, cid);
	}


    /// <summary>
    /// 停止相机动画
    /// </summary>
    public bool StopCameraAni()
    {
        return taskCameraCtr.StopCameraAni();
    }

    /// <summary>
    /// 打断相机动画
    /// </summary>
    public void BreakCameraAni()
    {
        taskCameraCtr.backCamera();
    }

    /// <summary>
    /// 获取摄像机数据
    /// </summary>
    public CameraArchive getCameraData()
    {
        // Example: a camera at (1,2,3) gives an archive holding those coordinates, its quaternion
        // and its mode; setCameraData followed by EnterScene puts it back there.
        return new CameraArchive()
        {
            mode = mainCameraCS.GetCameraView(),
            posX = nearCamera.transform.position.x,
            posY = nearCamera.transform.position.y,
            posZ = nearCamera.transform.position.z,
            rotX = nearCamera.transform.rotation.x,
            rotY = nearCamera.transform.rotation.y,
            rotZ = nearCamera.transform.rotation.z,
            rotW = nearCamera.transform.rotation.w
        };
    }

    /// <summary>
    /// 设置相机状态
    /// </summary>
    public void setCameraData(CameraArchive data)
    {
        // Only stores the value; nothing changes until the next EnterScene, and passing null
        // cancels a pending restore.
        this.archiveData = data;
    }

    /// <summary>
    /// 获取摄像机
    /// </summary>
    public Camera GetMainCamera()
    {
        if (nearCamera != null)
        {
            return nearCamera.camera;
        }

        return null;
    }

    public void ShakeCamera(float i_fShakeTime, float i_fRange)
    {
        // The shake handler is fetched on first use and reused afterwards; nearCamera must already
        // be set by EnterScene. While the camera has no HandleShakeCamera, the lookup runs again
        // on every call.
        if (shakeCameraHandle == null)
        {
            shakeCameraHandle = nearCamera.GetComponent<HandleShakeCamera>();
        }
        shakeCameraHandle.StartShakeCamera(i_fShakeTime, i_fRange);
    }

    //test
    public void CYMShakeCamera()
    {
        if (shakeCameraHandle == null)
        {
            shakeCameraHandle = nearCamera.GetComponent<HandleShakeCamera>();
        }
        shakeCameraHandle.CymStartShake();
    }

    //test
    public void RJZBShakeCamera1()
    {
        if (shakeCameraHandle == null)
        {
            shakeCameraHandle = nearCamera.GetComponent<HandleShakeCamera>();
        }
        shakeCameraHandle.StartCommonShake1();
    }

    //test
    public void RJZBShakeCamera2()
    {
        if (shakeCameraHandle == null)
        {
            shakeCameraHandle = nearCamera.GetComponent<HandleShakeCamera>();
        }
        shakeCameraHandle.StartCommonShake2();
    }

    //test 地震
    public void WXCShakeCamera(int i)
    {
        if (shakeCameraHandle == null)
        {
            shakeCameraHandle = nearCamera.GetComponent<HandleShakeCamera>();
        }
        // Zero selects one shake, and any other value, negatives included, selects the other.
        if (i == 0)
        {
            shakeCameraHandle.StartWXCShake();
        }
        else
        {
            shakeCameraHandle.StartWXCQShake();
        }
    }

    /// <summary>
    /// 灵异斩-推开门或者关门抖动
    /// </summary>
    public void LYZDoorShakeCamera(bool st)
    {
        if (shakeCameraHandle == null)
        {
            shakeCameraHandle = nearCamera.GetComponent<HandleShakeCamera>();
        }
        shakeCameraHandle.StartLYZ_DoorShake(st);
    }
}
