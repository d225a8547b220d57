/*
 * On a left click, raycasts from the main camera against layer 13. A newly hit object becomes
 * curNpc, the camera's CameraFr is aimed at it, and SanJiaoXing is given it as its player. The
 * object's animation names, minus a fixed list, fill the JiNeng popup. ButtonClik and Play then
 * ask the parent's DataManager to play the selected clip on curNpc. showCeShiUI toggles a test
 * mode in which OnGUI draws sliders and fields that push a distance and angle into SanJiaoXing.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class GetEvent : MonoBehaviour
{

    //****************teshu**********
    private GameObject cam;
    private CameraFr camCs;
    /// <summary>
    /// Starting distance and angle equal SanJiaoXing's defaults (3 and 60), so the controls open on
    /// the drawn sector's values.
    /// </summary>
    private float juli = 3;
    private float jiaodu = 60;
    private string julitxt = 3.ToString();
    
    private string jiaodutxt  = 60.ToString();
    public float a = 645;
    public float b = 915 - 364;
    public float c = 450;
    public float d = 628 - 272;
    //**********************************

    public UIPopupList JiNeng;
    public Transform curNpc;
    private DataManager datamanager;

    public GameObject CeShiUI;

    /// <summary>
    /// Only colliders on layer 13 can be picked by the click raycast.
    /// </summary>
    private LayerMask hitlayer = 1 << 13;
    private SanJiaoXing shanxing;
    private Object[] teXiaos;
    private GameObject curTeXiao;

    private Hashtable teXiaoHs = new Hashtable();
    private bool isShowCeShi =false;

    // Use this for initialization
    void Start ()
    {
        // DataManager must sit on the parent object, or later clicks fail on a null datamanager.
        datamanager = transform.parent.GetComponent<DataManager>();
        cam = Camera.main.gameObject;
        if (cam != null)
        {
            cam.AddComponent<CameraFr>();
            camCs = cam.GetComponent<CameraFr>();
        }
        if (shanxing == null)
        {
            shanxing = GetComponent<SanJiaoXing>();
        }
    }

    public void ButtonClik()
    {
        // Nothing is played while the popup has no selection.
        if (JiNeng.selection == string.Empty)
        {
            return;
        }

        string stname = JiNeng.selection;
        datamanager.GetNpcJiNengLst(curNpc.name);
       datamanager.PlayAnimationClick(curNpc.gameObject, stname);
    }

    public void Play()
    {
        Debug.Log("bofang...................");
        ButtonClik();
    }
   
    void Update () {
        if (cam == null)
        {
            Debug.LogWarning("Not Have Camera !!!");
            return;
        }
	if(Input.GetMouseButtonDown(0))
        {
            Ray ray = cam.camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayHitInfo;
            if (Physics.Raycast(ray, out rayHitInfo, 10000, hitlayer))
            {

                // Clicking the current object again does nothing, so the camera is not retargeted
                // and the popup keeps its selection.
                if (curNpc == rayHitInfo.transform)
                {
                    return;
                }
                camCs.SetCameraTarget(rayHitInfo.transform, true, false);
              
                curNpc = rayHitInfo.transform;
                shanxing.SetPlayer(curNpc);
                List<string> templst = new List<string>();
                // Collects every clip except the seven names listed below, keeping animation
                // order.
                foreach (AnimationState item in curNpc.animation)
                {
                    string animationName = item.name;
                    if (animationName == "daiji" || animationName == "jiaotan" || animationName == "wuliao" || animationName == "zhanli" || animationName == "xingzou" || animationName == "jixing" || animationName == "jingjie")
                    {
                    }
                    else
                    {
                        templst.Add(animationName);
                    }
                }
                // If every clip is excluded, the popup keeps the previous object's items.
                if (templst.Count > 0)
                {
                    JiNeng.items = templst;
                    // Preselects the last collected clip, so a click on Play works without
                    // choosing.
                    JiNeng.selection = templst[templst.Count - 1];
                }
            }
        }
	}
    public void showCeShiUI()
    {
        // One flag drives both the sector drawing and the test panel, keeping them in step.
        isShowCeShi = !isShowCeShi;
        shanxing.SetHuiZhi(isShowCeShi);
        CeShiUI.SetActive(isShowCeShi);
    }
    void OnGUI()
    {
        if(!isShowCeShi)
        {return;}
        
        juli = GUI.HorizontalSlider(new Rect(Screen.width - 646, Screen.height - 15, 120, 20), juli, 0.2f, 30);
        jiaodu = GUI.HorizontalSlider(new Rect(Screen.width - 456, Screen.height - 15, 120, 20), jiaodu, 1, 360);
        // Angle is truncated to a whole number of degrees, e.g. 59.7 becomes 59.
        jiaodu = (int)jiaodu;
        
        // The fields are refilled from the sliders each frame and parsed in the same frame, so
        // typed text such as "45" overrides the slider. Text that fails to parse leaves the slider
        // value. Typed values are not clamped, and a 0 makes SanJiaoXing skip drawing.
        julitxt = juli.ToString();
        jiaodutxt = jiaodu.ToString();
        julitxt = GUI.TextField(new Rect(Screen.width - 525, Screen.height - 20, 35, 20), julitxt);
        jiaodutxt = GUI.TextField(new Rect(Screen.width - 335, Screen.height - 20, 35, 20), jiaodutxt);

        float parsedJuli;
        if (float.TryParse(julitxt, out parsedJuli))
        {
            juli = parsedJuli;
        }
        float parsedJiaodu;
        if (float.TryParse(jiaodutxt, out parsedJiaodu))
        {
            jiaodu = parsedJiaodu;
        }
        shanxing.SetDistanceAngle(juli, (int)jiaodu);

    }

    /// <summary>
    /// Returns true only when every character is a digit; an empty string gives true.
    /// </summary>
    private bool isIntNum(string text)
    {
        foreach (char c in text)
        {
            if (!char.IsDigit(c))
                return false;
        }                    
        return true;
    }
}
