/*
 * Third-person follow camera run by Update, which Init must precede. Each frame it recomputes the
 * target's centre, resets distance to maxDistance and tracks a height that holds steady while the
 * actor jumps. It then either swings the camera behind the target with damped angle, distance and
 * height (ApplySnapping), or keeps it at distance along its current horizontal line from the
 * centre (ApplyPositionDamping). Both paths pass the new position through AdjustLineOfSight, and
 * the camera finally looks at the centre.
 */
using UnityEngine;

public class FollowCamera
{
	
	Transform cameraTransform						= null;                    //相机Transform  
	Transform target 										= null;                    //相机Target
	/*相机与角色的固定水平距离*/
	public float distance 							= 10.0f;
	/*相机与角色的固定垂直距离*/
	public float height 									= 10.0f;
	/*相机平滑时间*/
	public float smoothLag							= 0.1f;
	//SmoothDamp的最大速度
	public float maxSpeed			    			= 10.0f;
	//视口中的单位,视口的高度的百分比，决定头顶出现在屏幕上的位置
	public float clampHeadPositionScreenSpace     	= 0.75f;
	//视线遮挡层
	public LayerMask lineOfSightMask              	= 0;
	//锁定时间
	public float snapLag 							= 0.3f;
	//中心偏移
	private Vector3										centerOffset = Vector3.zero;
	private Vector3										headOffset = Vector3.zero;
	//飞行修正值
	float												targetHeight = 100000.0f; 
	/// <summary>
	/// Damping velocities shared inside ApplySnapping: x for the yaw angle, y for height, z for
	/// distance; zeroed whenever snapping starts or ends.
	/// </summary>
	Vector3												velocity				= Vector3.zero;
	
	public float maxDistance						= 10.0f;
	private float minDistance = 0.2f;    //最短镜头距离
	public bool isSnapping = false;
	private Vector3 targetCenter ;

    Actor player;
	
	//初始化
	public void Init( Transform i_cameraTransform,Transform i_target)
	{
		cameraTransform = i_cameraTransform;
		target = i_target;
		if (target != null)
		{
          
            // player is fetched only when target is non-null, and Update reads it every frame.
            player = Main.actorMgr.GetCurControlActor();

        	CharacterController characterController 
			= target.collider as CharacterController;
			if (characterController)
			{
				// Without a CharacterController the offsets stay zero and the centre is the
				// target's pivot.
				centerOffset = characterController.bounds.center - target.position;
				
				headOffset = centerOffset;
				headOffset.y = characterController.bounds.max.y - target.position.y;
			}
		}
		isSnapping = true;
	}
	
	//更新
	public void Update()
	{
        targetCenter = target.position + centerOffset;
        distance = maxDistance;
        //飞行修正
        if (player.moveCtrl.IsJumping())
        {
            float now_target_y = targetCenter.y + height;
            // While jumping, targetHeight is held and replaced only when the new value leaves the
            // band from itself to 5 above it. Example: with 12 held, 15 keeps 12, while 18 or 11
            // replaces it. The starting 100000 makes the first jumping frame replace it.
            if (now_target_y < targetHeight || now_target_y > targetHeight + 5.0f)
            {
                targetHeight = now_target_y;
            }
        }
        else
        {
            targetHeight = targetCenter.y + height;
        }


		//锁定位置
        if (Input.GetButton("Fire2") && !isSnapping)
		{
			velocity = Vector3.zero;
			isSnapping = true;
		}

        // Any movement input sends the frame to damping even while isSnapping stays true, so
        // snapping resumes once both axes return to zero.
        if (isSnapping && Input.GetAxis("Vertical") == 0 && Input.GetAxis("Horizontal") == 0)
        {
            
			ApplySnapping(targetCenter);
		}
		else
		{
			ApplyPositionDamping(new Vector3(targetCenter.x, targetHeight, targetCenter.z));            
		}
		
		lookTarget();
	}
	
	
	private void ApplySnapping(Vector3 targetCenter)
	{
		Vector3 camPos = cameraTransform.position;
		Vector3 tarPos = camPos - targetCenter;
		tarPos.y = 0.0f;
		float targetDistance = tarPos.magnitude;
		float targetRotationAngle = target.eulerAngles.y;
		float currentRotationAngle = cameraTransform.eulerAngles.y;
		//相机位置
		currentRotationAngle =  Mathf.SmoothDampAngle(currentRotationAngle, 
			targetRotationAngle, ref velocity.x, snapLag);
        targetDistance = Mathf.SmoothDamp(targetDistance, distance, ref velocity.z, snapLag);
        Vector3 newPosition = targetCenter;

        //RotateAround不足之处:当构造函数target和axis的值的组合方式会出现奇怪的现象
        //所以使用Quaternion.Euler存储四元数的方法来进行的变化
        newPosition += Quaternion.Euler(0, currentRotationAngle, 0f) * Vector3.back * targetDistance;

        //height   高度        //targetHeight 修正高度=角色高度+偏移高度
        newPosition.y = Mathf.SmoothDamp(camPos.y, targetCenter.y + height, ref velocity.y, smoothLag,maxSpeed);
        
			newPosition = AdjustLineOfSight( newPosition );
	
		cameraTransform.position = newPosition;
		if( AngleDistance (currentRotationAngle, targetRotationAngle) < 3f )
		{
			isSnapping = false;
			velocity = Vector3.zero;
		}
	}
	
	private float AngleDistance(float a, float b)
	{
		// Both angles are wrapped to 0..360 first; the shorter way round is taken, so 359 and 1 give 2.
		a = Mathf.Repeat(a, 360);
		b = Mathf.Repeat(b, 360);
		return Mathf.Min(Mathf.Abs(b-a), 360 - Mathf.Abs(b-a));
	
	}
	
	//改变位置
	private void ApplyPositionDamping(Vector3 i_targetCenter)
	{    
        Vector3 PrePos = cameraTransform.position;
        Vector3 targetDir = PrePos - i_targetCenter;
        targetDir.y = 0.0f;
        // Only the horizontal direction is kept, and the height comes from i_targetCenter, so the
        // camera sits at targetHeight. Example: an offset of (4,_,3) with distance 10 gives
        // (8,0,6) from the centre. If the camera is straight above the centre, the direction is
        // zero and the camera lands on the centre.
        Vector3 newPos = targetDir.normalized * distance + i_targetCenter;

        Debug.DrawLine(targetCenter, PrePos,Color.white);

        cameraTransform.position = AdjustLineOfSight(newPos);
	}
	
	/*视野调整成射线*/
    Vector3 AdjustLineOfSight(Vector3 newPosition)
	{
        RaycastHit hit;
        
        Vector3 Direction = (newPosition - targetCenter).normalized;
        Debug.DrawRay(targetCenter, Direction * maxDistance, Color.red);
        //Physics.Linecast 从一点到另一点创建线 Physics.Raycast从指定方向神一条射线
        if (Physics.Raycast(targetCenter, Direction, out hit, maxDistance + 0.2f))
        {
            if (hit.transform.tag != "MainCamera" &&hit.transform.gameObject.layer == 23)
            {
                distance = hit.distance - 0.1F;
                newPosition = hit.point;
            }

        }
        return newPosition;
	}
	
	/*角度抬头*/
	private void SetUpRotation(Vector3 centerPos ,Vector3 headPos)
	{
		Vector3 cameraPos = cameraTransform.position;
		Vector3 offsetToCenter = centerPos - cameraPos;
		
		Quaternion yRotation = Quaternion.LookRotation(new Vector3(offsetToCenter.x, 0.0f, offsetToCenter.z));

		Vector3 relativeOffset = Vector3.forward * distance + Vector3.down * height;
		cameraTransform.rotation = yRotation * Quaternion.LookRotation(relativeOffset);
		
		Ray centerRay = cameraTransform.camera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 1f));
		Ray topRay = cameraTransform.camera.ViewportPointToRay(new Vector3(0.5f, clampHeadPositionScreenSpace, 1f));
		
		Vector3 centerRayPos = centerRay.GetPoint(distance);
		Vector3 topRayPos = topRay.GetPoint(distance);
		
		float centerToTopAngle = Vector3.Angle(centerRay.direction, topRay.direction);			
		
		float heightToAngle = centerToTopAngle / (centerRayPos.y - topRayPos.y);
		
		float extraLookAngle = heightToAngle * (centerRayPos.y - centerPos.y);
		if (extraLookAngle < centerToTopAngle)
		{
			extraLookAngle = 0;
		}
		else
		{
			extraLookAngle = extraLookAngle - centerToTopAngle;
			cameraTransform.rotation *= Quaternion.Euler(-extraLookAngle, 0, 0);
		}
	}
	
	private void lookTarget()
	{
		cameraTransform.LookAt(targetCenter);
		
	}
}
