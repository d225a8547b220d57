/*
 * Mouse look for a first-person view: Init finds the CameraPos object and stores the camera and
 * target, then each Update puts the camera on that anchor, turns camera and target together by
 * horizontal mouse input, and tilts only the camera.
 */
using UnityEngine;

public class FirstCamera
{
    GameObject camPos;
    Transform cameraTransform = null;   //相机Transform  
    Transform target = null;            //相机Target  

    float rotationY = 0;
    float sensitivityX = 200; //x灵敏度  
    float sensitivityY = 150;//y灵敏度  
    float minimumY = -60;//y轴转动范围  
    float maximumY = 60;//y轴转动范围  

    enum RotationAxes//鼠标移设置  
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }


    //初始化  
    public void Init(Transform i_cameraTransform, Transform i_target)
    {
        camPos = GameObject.Find("CameraPos");
        this.cameraTransform = i_cameraTransform;
        this.target = i_target;
        if (this.cameraTransform != null && this.target != null)
        {
        } 
    }

    //更新视角（影响target坐标和角度）  
    public void Update()
    {
        cameraTransform.position = camPos.transform.position;
        cameraTransform.Rotate(0, Input.GetAxis("Mouse X") * this.sensitivityX * Time.deltaTime, 0);
        target.Rotate(0, Input.GetAxis("Mouse X") * this.sensitivityX * Time.deltaTime, 0);

        // Pitch adds up across frames and is clamped to -60..60, then negated because a positive X
        // euler tips the camera down: 70 clamps to 60 and looks up at -60.
        rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY*Time.deltaTime;
        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
        cameraTransform.localEulerAngles = new Vector3(-rotationY, cameraTransform.localEulerAngles.y, 0);
    }

}
