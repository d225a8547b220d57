/*
 * Displays one playable character, chosen by unit ID, in a UI panel rendered by
 * FightUIInterface.modelCamera. Awake finds the model parent and moves the rotatable floor ring
 * under a new FloorModel holder. ShowModelToUI replaces any shown model with a fresh instance. It
 * moves every part onto the parent's layer, applies the costume texture, mounts the weapon and
 * adds colliders for drag rotation. The static shiZhuangObj and armObjs keep the renderer and
 * weapon points of the model last shown. Through them, FlushRoleShiZhuang and ChangeCurrModelArm
 * can refresh it from elsewhere, but they have an effect only after ShowModelToUI has filled them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;   //Dictionary

/// <summary>
/// 在游戏过程中，渲染模型到UIHead界面的管理
/// </summary>
public class NGUIModelInfo : MonoBehaviour 
{
	private GameObject modeParentObj;
	private GameObject currModel;
	public int screenWidth;
	public int screenHeight;
	/// <summary>
	/// roleScaleList, modelNames and modelIDs are parallel by index and must keep the same length
	/// and order.
	/// </summary>
	private int[] roleScaleList = new int[]{198,193,198,198,198};//写死每个角色的比例

	private string[] modelNames = new string[]{"A001","A002","A003","A004","A005"};//写死的资源名
	private int[] modelIDs = new int[]{10100,10200,10300,10400,10500};

	private string shizhuangParent = "A001_body02"; //角色换时装的mesh的名字

	private GameObject rightArm;
    private GameObject leftArm;
    private MouseDragModelRotation floorObj;

    /// <summary>
    /// Set during the child scan in ShowModelToUI and cleared by ClearModel; while it is null,
    /// FlushRoleShiZhuang does nothing.
    /// </summary>
    private static SkinnedMeshRenderer shiZhuangObj;

	//静态哈希表，里面存放角色对象
	private static Hashtable armObjs = new Hashtable();

	void Awake() {


        // Supports two hierarchies: OrcModel as a direct child, or under ModelAnchor. If neither
        // exists, .gameObject throws.
        if (transform.Find("OrcModel") == null)
        {
            modeParentObj = transform.Find("ModelAnchor/OrcModel").gameObject;
        }
        else {
            modeParentObj = transform.Find("OrcModel").gameObject;
        }
        
        screenWidth = Screen.width;
    	screenHeight = Screen.height;

    	floorObj = modeParentObj.transform.Find("UIjiaodiquan_E").GetComponent<MouseDragModelRotation>();

        // The ring gets its own holder with a fixed offset and tilt. Because it no longer sits
        // under modeParentObj, resetting that object's rotation in ShowModelToUI and ClearModel
        // does not turn it.
        GameObject floorHolder = new GameObject();
        floorHolder.transform.parent = this.transform;
        floorHolder.name = "FloorModel";
        floorHolder.transform.localPosition = new Vector3(0f, 99.49f, 0f);
        floorHolder.transform.localEulerAngles = new Vector3(354, 0f, 359.60f);
        floorHolder.transform.localScale = Vector3.one;
        floorObj.transform.parent = floorHolder.transform;
        floorObj.transform.localEulerAngles = Vector3.zero;
    }

    //鼠标模型的鼠标样式控制
    private void OnHoverModel(GameObject go, bool state) {
        if (state){
            Main.MouseSet.ChangeMousesor(MouseType.XuanZhuan);
        }else{
            Main.MouseSet.ChangeMousesor(MouseType.Default);
        }
    }
    private void OnPressModel(GameObject go, bool state) {
        if (state){
            Main.MouseSet.ChangeMousesor(MouseType.XuanZhuanZhong);
        }else{
            Main.MouseSet.ChangeMousesor(MouseType.Default);
        }
    }
    void Update() {
	}
    /// <summary>
    /// 切换当前在UI上显示的模型展示，
    /// </summary>
    /// <param name="id"> id:单位数字ID </param>
    public void ShowModelToUI(int id)
    {
        // Clearing first ensures only one model is under modeParentObj.
        ClearModel();
        FightUIInterface.modelCamera.enabled = true;
    	GameObject mPrefab = null;
    	int modelIndex = 0;
    	// Linear search; modelIndex keeps the matching position for the parallel arrays. An
    	// unknown id leaves mPrefab null, and the method returns at the null check.
    	foreach(int i in modelIDs){
    		if(i == id){
                // When the "RunEnv" preference is "Asset", the prefab comes from Main.assetMgr;
                // otherwise it comes from Resources under Prefabs/Role. Either way, the actual
                // model is a child with the same name as the loaded root.
                if (PlayerPrefs.GetString("RunEnv") == "Asset")
                {
                    Object assetT = Main.assetMgr.queryNormalAsset(modelNames[modelIndex], ABdataType.Character);
                    if (assetT != null)
                    {
                        mPrefab = (assetT as GameObject).transform.Find(modelNames[modelIndex]).gameObject;
                    }
                }
                else { 
                    mPrefab = (GameObject)Resources.Load("Prefabs/Role/"+ modelNames[modelIndex],typeof(GameObject));
				    mPrefab = mPrefab.transform.Find(modelNames[modelIndex]).gameObject;
                }
				break;
			}
			modelIndex ++;
    	}
        if (mPrefab == null) {
            return;
        }
    	
    	// Uniform scale from the matching index; for example, id 10200 gives index 1 and scale 193
    	// on all axes.
    	modeParentObj.transform.localScale = new Vector3(roleScaleList[modelIndex],roleScaleList[modelIndex],roleScaleList[modelIndex]);

        currModel = (GameObject)Object.Instantiate(mPrefab);
        currModel.transform.parent = modeParentObj.transform;
        //当是NPC时，关闭碰撞器
        CharacterController mCC = currModel.transform.GetComponent<CharacterController>();
        if (mCC != null) {
            mCC.enabled = false;
        }
        currModel.name = "NGUIRole";
        // Every listed prefab must carry a ClickToMove component; otherwise GetComponent returns
        // null and this line throws.
        currModel.GetComponent<ClickToMove>().enabled = false;
        currModel.transform.localScale = Vector3.one;
        currModel.transform.localPosition = Vector3.zero;
        currModel.transform.eulerAngles = Vector3.zero;

        modeParentObj.transform.eulerAngles = new Vector3(0f, 190f, 0f);
        floorObj.transform.localEulerAngles = Vector3.zero;

        // Moves every part onto the parent's layer, the same layer AddArmToUI later gives the
        // weapons.
        Transform[] allObj = currModel.GetComponentsInChildren<Transform>();
        foreach (Transform child in allObj)
        {
            child.gameObject.layer = modeParentObj.layer;
            if (child.name == shizhuangParent)
            {
                shiZhuangObj = child.GetComponent<SkinnedMeshRenderer>();
                FlushRoleShiZhuang();
            }
        }
        // Unit 10500 loops "zhanli"; all other units loop "daiji". The legacy Animation component
        // is required.
        currModel.animation.Play(id == 10500 ? "zhanli" : "daiji");
        currModel.animation.wrapMode = WrapMode.Loop;

        // Weapons are mounted before SetModelRotation scans the hierarchy, so skinned weapon
        // meshes also get drag colliders.
        GetRoleArmObjct();
        SetModelRotation();
    }

    /// <summary>
    /// 刷新角色的时装
    /// </summary>
	public static void FlushRoleShiZhuang() {

        if(shiZhuangObj == null)
            return;

        // Uses the equipment of UIRoleHeadList.currHeroID, not of the shown unit ID.
        Hashtable equipHash = Main.actorMgr.GetEquip(UIRoleHeadList.currHeroID);

        bool isFind = false;
        foreach (System.Collections.DictionaryEntry equip in equipHash)
        {
            ItemInfo curInfo = (ItemInfo)equip.Value;
            // Stops at the first costume entry even if its texture cannot be loaded; in that case
            // isFind stays false and the default costume is used.
            if (curInfo.eBodyPart == BodyPart.ShiZhuang)
            {
                    Object mArm = Main.assetMgr.queryConstAsset(curInfo.szResource, ABdataType.RoleTexture);
                    if (mArm != null)
                    {
                        isFind = true;
                        // Writes to sharedMaterial, so every renderer using that material shows
                        // the new texture.
                        shiZhuangObj.sharedMaterial.mainTexture = (Texture)mArm;
                    }
                break;
            }
        }

        //如果返回结果没有找到时装，则使用基础时装进行装载显示
        if (!isFind) {
            Object mArm1 = Main.assetMgr.queryConstAsset(EquipController.strDefaultShiZhuang, ABdataType.RoleTexture);
            if (mArm1 != null)
            {
                shiZhuangObj.sharedMaterial.mainTexture = (Texture)mArm1;
            }
        }
	}

	//调用这个函数，拖拽模型时才会进行旋转
	private void SetModelRotation(){
		// Runs after the model is on its layer; each skinned mesh gets a collider so NGUI drag,
		// hover and press events reach it.
		Transform[] allObj = currModel.GetComponentsInChildren<Transform>();
        foreach (Transform child in allObj)
        {
            SkinnedMeshRenderer mSkin = child.GetComponent<SkinnedMeshRenderer>();
            if (mSkin)
            {
                // The MeshCollider uses the mesh asset, not the animated pose, so the clickable
                // shape does not follow the animation.
                MeshCollider collider = child.gameObject.AddComponent<MeshCollider>();
                collider.sharedMesh = mSkin.sharedMesh;
                // Dragging a body part turns that part's parent and the floor ring together, so
                // model and ring stay aligned.
                MouseDragModelRotation tempRotation = child.gameObject.AddComponent<MouseDragModelRotation>();
                tempRotation.target = child.parent;
                tempRotation.target2 = floorObj.transform;
                UIEventListener listener = UIEventListener.Get(tempRotation.gameObject);
                listener.onHover += OnHoverModel;
                listener.onPress += OnPressModel;
                GameUISoundManage soundMgr = mSkin.gameObject.AddComponent<GameUISoundManage>();
                soundMgr.trigger = GameUISoundManage.Trigger.OnMouseOver;
                soundMgr.volume = Main.audioMgr.getEffectVolume();
                soundMgr.soundName = "shubiaoxiangying_S";
            }

        }
        // Points the persistent floor ring at the new model, replacing the reference to the
        // destroyed one.
        floorObj.target2 = currModel.transform;
        UIEventListener floorListener = UIEventListener.Get(floorObj.gameObject);
        // The floor stays across models, so its handlers are added once.
        floorListener.onHover -= OnHoverModel;
        floorListener.onHover += OnHoverModel;
        floorListener.onPress -= OnPressModel;
        floorListener.onPress += OnPressModel;
	}

    /// <summary>
    /// 找到当前模型的武器挂点，并装上武器
    /// </summary>
    private void GetRoleArmObjct()
    {
        // Clears the static table first, so only the current model's points remain. Add throws if
        // a model has two points with the same name.
        armObjs.Clear();
        Transform[] allObj = currModel.GetComponentsInChildren<Transform>();
        foreach (Transform child in allObj)
        {
            if (child.name == "weaponPoint_R")
            {
                armObjs.Add("R", child);
            }
            else if (child.name == "weaponPoint_L")
            {
                armObjs.Add("L", child);
            }
        }
        ChangeCurrModelArm();
    }

    /// <summary>
    /// 清除当前在UI上显示的模型
    /// </summary>
    public void ClearModel()
    {
        // Does nothing when no model is shown.
        if (currModel != null)
        {
            modeParentObj.transform.eulerAngles = Vector3.zero;
            Object.Destroy(currModel);
            currModel = null;
            armObjs.Clear();
            // Restores the camera viewport to the full screen.
            FightUIInterface.modelCamera.rect = new Rect(0f, 0f, 1f, 1f);
            shiZhuangObj = null;
        }
    }

    public static void DeleteCurrModelArm()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed and index-based
        // iteration reaches every child.
        foreach (System.Collections.DictionaryEntry de in armObjs)
        {
            Transform mTra = (Transform)de.Value;
            if (mTra.name == "weaponPoint_R")
            {
                for (int i = 0; i < mTra.childCount; i++)
                {
                    Object.Destroy(mTra.GetChild(i).gameObject);
                }
            }
            else if (mTra.name == "weaponPoint_L")
            {
                for (int i = 0; i < mTra.childCount; i++)
                {
                    Object.Destroy(mTra.GetChild(i).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// 切换当前主角的武器
    /// </summary>
    public static void ChangeCurrModelArm()
    {
        //判断看有没有自己装备的武器
        Hashtable equipHash = Main.actorMgr.GetEquip(UIRoleHeadList.currHeroID);
        // Takes the first equipped one-handed or two-handed weapon in table order.
        bool isFind = false;
        foreach (System.Collections.DictionaryEntry equip in equipHash)
        {
            ItemInfo curInfo = (ItemInfo)equip.Value;
            if (curInfo.eBodyPart == BodyPart.WuQi || curInfo.eBodyPart == BodyPart.DoubleHandWuQi)
            {
                SetCurrentArm(curInfo.szResource);
                isFind = true;
                break;
            }
        }
        // With no equipped weapon, the hero's display weapon is shown instead.
        if (!isFind)
        {
            RoleStatus MajorStatus = Main.actorMgr.GetMajorMinorStatus(UIRoleHeadList.currHeroID);
            SetCurrentArm(MajorStatus.szDisplayWeapon);
        }
    }

    private static void SetCurrentArm(string armName)
    {
        // If the asset is missing, the weapons already mounted stay in place.
        Object mArm = Main.assetMgr.queryConstAsset(armName, ABdataType.Weapon);
        if (mArm != null)
        {
            //---------------------------
            //方案1:AB包 + 插入指定挂点
            foreach (System.Collections.DictionaryEntry de in armObjs)
            {
                // The same weapon asset is cloned onto every stored point, so a model with both
                // points gets one copy in each hand.
                Transform mTra = (Transform)de.Value;
                if (mTra.name == "weaponPoint_R")
                {
                    for (int i = 0; i < mTra.childCount; i++)
                    {
                        Object.Destroy(mTra.GetChild(i).gameObject);
                    }
                    AddArmToUI((GameObject)mArm, mTra);

                }
                else if (mTra.name == "weaponPoint_L")
                {
                    for (int i = 0; i < mTra.childCount; i++)
                    {
                        Object.Destroy(mTra.GetChild(i).gameObject);
                    }
                    AddArmToUI((GameObject)mArm, mTra);
                }
            }
        }
    }
    //-----------------装载武器----------------

    private static void AddArmToUI(GameObject cloneObj, Transform mTrans)
    {
        // Zeroes the local position and rotation and sets scale to one, so the clone sits exactly
        // on the mount point.
        GameObject armClone = (GameObject)Object.Instantiate(cloneObj);
        armClone.transform.parent = mTrans;
        armClone.layer = mTrans.gameObject.layer;
        armClone.transform.localScale = Vector3.one;
        armClone.transform.localPosition = Vector3.zero;
        armClone.transform.localRotation = Quaternion.identity;
        //赋值Layer
        Transform[] allObj = armClone.transform.GetComponentsInChildren<Transform>();

        // The list includes the clone's root, so the whole weapon ends up on the mount point's
        // layer.
        foreach (Transform child in allObj)
        {
            child.gameObject.layer = mTrans.gameObject.layer;
        }
    }
}
