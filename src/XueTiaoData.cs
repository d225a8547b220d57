/*
 * A bar that shows a role's name and the ratio nHP/nMaxHP. Each frame it moves to 2 units above
 * the followed role and copies the main camera's rotation so it faces the view. AddXueTiaoToScene
 * binds it to a role; ClearRoleData unbinds it, which stops Update from moving it.
 */
using UnityEngine;

public class XueTiaoData : MonoBehaviour
{
    Camera mainCamera;
    Transform followTarget;
    UILabel nameLa;
    UISlider slider;   
    RoleStatus roleStatus;

    public GameObject addXTObj;

    void Awake()
    {
        mainCamera = Camera.main ;
        nameLa = transform.Find("Label").GetComponent<UILabel>();
        slider = transform.Find("Progress Bar").GetComponent<UISlider>();
    }

    void Update()
    {
        if (mainCamera != null && followTarget != null)
        {
            // The bar is held 2 world units above the role's pivot.
            Vector3 mTempPos = new Vector3(followTarget.position.x, followTarget.position.y + 2.0f, followTarget.position.z);
            mTempPos = mainCamera.WorldToViewportPoint(mTempPos);
            mTempPos = mainCamera.ViewportToWorldPoint(mTempPos);
            this.transform.position = mTempPos;
            this.transform.eulerAngles=mainCamera.transform.eulerAngles;
        }
    }

    public void AddXueTiaoToScene(RoleStatus status)
    {
        // ClearRoleData dropped the camera; a reused bar takes it again.
        mainCamera = Camera.main;
        followTarget = status.obj.transform;
        roleStatus = status;
        nameLa.text = roleStatus.szName;
        // Shows the HP share, e.g. 30 of 120 HP gives 0.25.
        slider.sliderValue = ((float)roleStatus.nHP / (float)roleStatus.nMaxHP);
    }

    /// <summary>
    /// 当这个Obj离开了视野了的时候，要执行一下
    /// </summary>
    public void ClearRoleData()
    {
        // With no camera or target, Update leaves the bar where it is until it is bound again.
        mainCamera = null;
        followTarget = null;
        addXTObj = null;
    }

    public void SetSliderValue(RoleStatus status)
    {
        // Refreshes only the value; the name and followed target stay as they were bound.
        slider.sliderValue = ((float)status.nHP / (float)status.nMaxHP);
    }
}
