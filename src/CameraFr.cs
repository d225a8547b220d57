/*
 * Orbit camera that circles a point 0.9 units above its target's position. Nothing happens until
 * SetCameraTarget supplies a target. In observe mode, LookAtTargetActor glides the camera to a
 * spot in front of the target and switches to orbit mode once it gets close. In orbit mode, Rotate
 * places the camera on a sphere around the centre, using yaw x and pitch y from a right-mouse drag
 * and a distance from the scroll wheel, and Follow aims it at the centre.
 */
using UnityEngine;

public class CameraFr : MonoBehaviour {
	public float x;
	public float y;
	public float yMinLimit=0;

    private Transform target;
    private Vector3 targetCenter;
    private Vector3 centerOffset;
    private Vector3 headOffset;
	private float distance = 5.0f;
	public float height=5.0f;
	public float heightDamping=2.0f;
	public float ySpeed = 150.0f;
	public float xSpeed = 210.0f;
	public float yMaxLimit = 85;
	public float yidongZ=-1.5f;
	private float distanceVelocity = 0;
	
	public int fs=0;
	//虚拟物体
	private GameObject camareposObj;
	//是否处于观察角色状态
	private bool isResActor=false;
	public float curdistance=5;
	private float curheight=5;//相对角色的高度
	public float maxdistance=18;
	private float mindistance=1;
	private Vector3 wantPos;
	private Vector3 curPos;

	
	private float camCenterY=0.9f;
	
	/// <summary>
	/// i_transform is not used; the target is set with observe mode off and smoothing on.
	/// </summary>
	public void Init(Transform i_transform, Transform i_target)
    {   
		SetCameraTarget(i_target,false,true);
    }
	
	public void SetCameraTarget(Transform i_target,bool isres,bool hd)
	{
		target = i_target;

	    if (target!= null)
        {
            CharacterController characterController = target.collider as CharacterController;
			// The offsets are recomputed only when the target's collider is a CharacterController.
			if (characterController)
            {
                centerOffset = characterController.collider.bounds.center - target.position;
                headOffset = centerOffset;
                headOffset.y = characterController.collider.bounds.max.y - target.position.y;
            }
            setCenter();
        }
		
		isResActor=isres;
		// hd selects pinghua 15 or 0, which LookAtTargetActor uses as its smoothing factor and to
		// choose a height of 1.5 or 1 above the centre.
		if(hd){
			pinghua=15.0f;			
		}else{
			pinghua=0f;			
		}
	}

    public void Update (){
        {
            if(target==null){
                return;
            }
			if(isResActor){
				LookAtTargetActor();
				return;
			}
			Rotate();
			Follow();
        }
    }
	
	private void setCenter(){
		targetCenter = new Vector3(target.position.x, target.position.y+camCenterY,target.position.z);

	}
	
	private void Follow(){
	 	

        // Focus the camera on the target slightly above the players
		this.transform.LookAt(targetCenter);
   }
	private float velX=0.0f;
	private Vector3 velocity = Vector3.zero;
	private float pinghua=15.0f;

    private void Rotate(){
        if (target == null)
        {
            return;
        }
		setCenter();

		GetInput();	
		
		y = ClampAngle(y, yMinLimit, yMaxLimit);	
		if (target)
        {
	        Quaternion rotation = Quaternion.Euler(y, x, 0);
	        Vector3 position = (rotation * new Vector3(0, 0, -distance)) + targetCenter;
            this.transform.rotation = rotation;
            this.transform.position =  position;
			
			//改变镜头距离
			curheight=this.transform.position.y-targetCenter.y;
			height=curheight;


	    }
		// Scrolling scales the distance: an axis value of 0.1 turns 10 into 9. The result is then
		// kept between 1 and maxdistance.
		if(Input.GetAxis("Mouse ScrollWheel")!=0){
			curdistance*=1-Input.GetAxis("Mouse ScrollWheel");
			
		}	
		if(curdistance<=mindistance){
			curdistance=mindistance;
		}
		if(curdistance>=maxdistance){
			curdistance=maxdistance;
		}
		
		// The smooth time is 1.3 divided by the current distance, so at 5 units it is 0.26 s and
		// shorter when farther away.
		distance = Mathf.SmoothDamp(distance ,curdistance, ref distanceVelocity,1/distance*1.3f);
		
		// Placement is repeated with the smoothed distance, because the position set above used
		// the previous frame's distance.
		this.transform.position=this.transform.rotation*new Vector3(0,0,-distance)+targetCenter;
	
    }
	public void LookAtTargetActor(){
			setCenter();
			//改变视线被遮横的问题
			wantPos=targetCenter+target.forward*distance;
		if(pinghua==0){
			wantPos.y=targetCenter.y+1f;
		}else{
			wantPos.y=targetCenter.y+1.5f;
		}
			 
			// With pinghua at 0 the smooth time is zero, so the camera moves almost at once.
			curPos=Vector3.SmoothDamp(this.transform.position,wantPos,ref velocity,pinghua*Time.deltaTime);
			this.transform.position=curPos;
			this.transform.LookAt(targetCenter);
		// Within 0.15 units the glide ends, and the camera's current angles become x and y so that
		// orbiting continues without a jump.
		if(Vector3.Distance(wantPos,this.transform.position)<0.15){
			isResActor=false;
			x = this.transform.eulerAngles.y;
			y = this.transform.eulerAngles.x;
		}
	}

	private void GetInput(){			
		float dt=Time.deltaTime;
		if (Input.GetMouseButton(1)) {
			// fs is not reset in this class, so the current angles are captured only on the first
			// right-button press.
			if (fs == 0) {
				x = this.transform.eulerAngles.y;
				y = this.transform.eulerAngles.x;		
				fs++;		
			}
			
			
			float fscaleX = Input.GetAxis ("Mouse X") * xSpeed;
			float fscaleY = Input.GetAxis ("Mouse Y") * ySpeed ;
			  
		    // Mouse movement is scaled, capped at 210 and 150 degrees per second, and multiplied
		    // by frame time.
		    x += Mathf.Clamp (fscaleX, -210.0f, 210.0f) * dt;
			y -= Mathf.Clamp (fscaleY, -150.0f, 150.0f) * dt;
		}
		
	}
	
	//把角度限制在min-max之间
	float ClampAngle (float angle, float min, float max) {
		// Unity reports a slight upward tilt as, for example, 350; this maps it to -10 so that
		// clamping gives yMinLimit 0 rather than yMaxLimit 85.
		if (angle > 275 && angle < 360) {
			angle -= 360;
		}
		if (angle < -360) {
			angle += 360;
		}
		if (angle > 360) {
			angle -= 360;
	    }
	    return Mathf.Clamp (angle, min, max);
	}
}
