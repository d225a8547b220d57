/*
 * Orbit camera around a point camCenterY above the target's pivot, run by Update in one of two
 * modes. In the reset mode, chosen through SetCameraTarget with true, the camera glides to a spot
 * in front of the target. Once close, it hands its angles to x and y and switches to orbit mode.
 * In orbit mode a right-mouse drag changes x (yaw) and y (pitch), and the scroll wheel sets the
 * wanted distance curdistance. A raycast toward the camera shrinks the smoothed distance and
 * raises camCenterY when an obstacle is near.
 */
using UnityEngine;
public class FreeCamera {

    Transform cameraTransform = null;                   //相机Transform  
    Transform target = null;                  //相机Target
                                    
    Vector3 targetCenter;

    Vector3 centerOffset;
    Vector3 headOffset;

    /*相机与角色的固定水平距离*/
    private float distance = 10.0f;
    /*相机与角色的固定垂直距离*/
    public float height = 5;
    /*相机平滑时间*/
    public float heightDamping = 2.0f;

    public float ySpeed = 75.0f;
    public float xSpeed = 120.0f;
    public float yMinLimit = -45;
    public float yMaxLimit = 85;

    public float yidongZ = -1.5f;
    public float x = 0.0f;
    public float y = 0.0f;
    /// <summary>
    /// While zero, the next right-button drag first seeds x and y from the camera's current angles;
    /// it only counts upward, so this happens once.
    /// </summary>
    public int fs = 0;

    private float distanceVelocity;
    /// <summary>
    /// The obstacle raycasts test only layer 23.
    /// </summary>
    private LayerMask obstacleLayers = 1 << 23;
    public float curdistance =  10f;
    private float curheight = 5;
    public  float maxdistance = 10f;
    private float mindistance = 1f;
    private float camCenterY = 1.4f;

    GameObject camareposObj;


    bool isResActor = false;
    public void Init(Transform i_cameraTransform,Transform i_target)
    {
        cameraTransform = i_cameraTransform;
        this.SetCameraTarget(i_target,false);
    }

    public void SetCameraTarget(Transform i_target,bool isres)
    {
        target = i_target;
        if (cameraTransform != null && target != null)
        {
            CharacterController characterController
            = target.collider as CharacterController;
            if (characterController)
            {
                centerOffset = characterController.bounds.center - target.position;

                headOffset = centerOffset;
                headOffset.y = characterController.bounds.max.y - target.position.y;
            }
            setCenter();
        }
        isResActor = isres;
    }

    public void Update()
    {
        
        if (isResActor)
        {
            Debug.Log("weizhi:" + target.position);
            LookAtTargetActor();
        }
        else
        {
            Rotate();
            Follow();
        }
    }

    private void setCenter() {
        // The height above the pivot comes only from camCenterY, which Rotate raises and lowers.
        targetCenter = new Vector3(target.position.x, target.position.y + camCenterY, target.position.z);
    }

    private void Follow()
    {
        cameraTransform.LookAt(targetCenter);
    }

    Vector3 wantPos;

    Vector3 curPos;
    float velX, velY, velZ;

    public void LookAtTargetActor()
    {
        setCenter();
        // Example: a target at the origin facing +z, with distance 10 and camCenterY 1.4, gives
        // wantPos (0, 1.8, 10), in front of the character and looking back at it.
        wantPos = targetCenter + target.forward * distance;
        wantPos.y = targetCenter.y + 0.4f;
        // Each axis keeps its own damping velocity.
        curPos.x = Mathf.SmoothDamp(cameraTransform.position.x, wantPos.x, ref velX, 10f * Time.deltaTime);
        curPos.y = Mathf.SmoothDamp(cameraTransform.position.y, wantPos.y, ref velY, 10f * Time.deltaTime);
        curPos.z = Mathf.SmoothDamp(cameraTransform.position.z, wantPos.z, ref velZ, 10f * Time.deltaTime);

        cameraTransform.position = curPos;
        cameraTransform.LookAt(targetCenter);

        // Copying the final angles into x and y lets orbit mode go on from this view without a
        // jump.
        if (Vector3.Distance(wantPos, cameraTransform.position) < 0.15)
        {
            isResActor = false;

            x = cameraTransform.eulerAngles.y;
            y = cameraTransform.eulerAngles.x;

            Debug.Log("mouseX" + x);
            Debug.Log("mouseY" + y);
            Debug.Log("transform.position:" + cameraTransform.position);
        }
    }
    void GetInput()
    {
        float dltaTime = Time.deltaTime;
        if (!Input.GetMouseButton(1))
        {
            return;
        }
        if (fs == 0)
        {

            x = cameraTransform.eulerAngles.y;
            y = cameraTransform.eulerAngles.x;
            fs = fs + 1;
        }
        float mouseX = Input.GetAxis("Mouse X") * xSpeed;
        float mouseY = Input.GetAxis("Mouse Y") * ySpeed;

        // Mouse speed is clamped to ±210 and ±150 per second before scaling by frame time; y is
        // subtracted, so moving the mouse up lowers the pitch.
        x = x + Mathf.Clamp(mouseX ,- 210, 210) * dltaTime;
        y = y - Mathf.Clamp(mouseY , - 150, 150) * dltaTime;
    }

    void Rotate()
    {
        // Returns while the camera or the target is missing.
        if (cameraTransform == null || target == null)
        {
            return;
        }
        setCenter();
        GetInput();
        y = ClampAngle(y, yMinLimit, yMaxLimit);
        if (target)
        {
            Quaternion rotation = Quaternion.Euler(y, x, 0f);
            Vector3 position = rotation * new Vector3(0f, 0f, -distance) + targetCenter;
            
            cameraTransform.rotation = rotation;

            cameraTransform.position = position;

            curheight = cameraTransform.position.y - targetCenter.y;

            height = curheight;
        }

        if (Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            // Example: a scroll of 0.1 multiplies curdistance by 0.9; the result is then held
            // within 1..10.
            curdistance *= (1.0f - Input.GetAxis("Mouse ScrollWheel"));
        }
        if (curdistance <= mindistance)
        {
            curdistance = mindistance;
        }

        if (curdistance >= maxdistance)
        {
            curdistance = maxdistance;
        }

        RaycastHit hit;
        Vector3 vecCharaPos = targetCenter;
        Vector3 vecDir = (cameraTransform.position - vecCharaPos).normalized;

        Debug.DrawRay(vecCharaPos, vecDir * 10, Color.red);
        Debug.DrawRay(vecCharaPos, vecDir * curdistance, Color.white);

        if (Physics.Raycast(vecCharaPos, vecDir, out hit, curdistance +0.2f, obstacleLayers))
        {
            if (hit.transform.tag != "MainCamera" && hit.transform.gameObject.layer == 23)
            {
                // distance eases over about 0.15 s toward a point 0.3 short of the hit. Below 2,
                // with camCenterY at most 2 and pitch between -20 and 50, a second ray 0.03 higher
                // checks the obstacle; if it is still close, camCenterY rises 0.03 per frame,
                // lifting the orbit centre.
                distance = Mathf.SmoothDamp(distance, hit.distance - 0.3f, ref distanceVelocity, 0.15f);
                if (distance < mindistance + 1f)
                {
                    if (camCenterY <= 2 && y > -20 && y < 50)
                    {
                        RaycastHit hit1;
                        Vector3 centerpos = new Vector3(vecCharaPos.x, vecCharaPos.y+0.03f,vecCharaPos.z);

                        if (Physics.Raycast(centerpos, vecDir, out hit1, curdistance + 0.2f, obstacleLayers))
                        {
                            if (hit1.distance - 0.3f < mindistance + 1f)
                            {
                                camCenterY += 0.03f;
                            }
                        }
                    }
                }
                else
                {
                    // camCenterY sinks 0.01 per frame while it is at least 1.4, so it settles just
                    // below 1.4, for example going from 1.40 to 1.39.
                    if (camCenterY >= 1.4f)
                    {
                        camCenterY -= 0.01f;
                    }
                    
                }
                setCenter();
            }
        }
        else {
            if (camCenterY >= 1.4f)
            {
                camCenterY -= 0.01f;
            }
            // The smooth time 1.3 / distance shrinks as the camera moves out: 0.13 s at distance
            // 10 and 0.65 s at distance 2.
            distance = Mathf.SmoothDamp(distance, curdistance, ref distanceVelocity, 1f/distance*1.3f);
        }
        // Recomputed after the distance and centre changes; it replaces the position set earlier
        // in this call.
        cameraTransform.position = cameraTransform.rotation * new Vector3(0f, 0f, -distance) + targetCenter;
    }

    float ClampAngle(float angle, float min, float max)
    {

        // eulerAngles reports pitch as 0..360, so an upward tilt of 60 reads 300, becomes -60 and
        // clamps to -45; 100 clamps to 85.
        if (angle > 275 && angle < 360)
        {
            angle -= 360;
        }
        if (angle < -360)
        {
            angle += 360;
        }
        if (angle > 360)
        {
            angle -= 360;
        }
        return Mathf.Clamp(angle, min, max);
    }
}
