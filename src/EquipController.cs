/*
 * Tracks which item an actor wears in each BodyPart slot and keeps the actor's weapon model, body
 * texture and equipment buffs in step with that table. The constructor finds the body renderer and
 * the two weapon mount points before it loads default equipment, because loading models writes to
 * them. UseEquip and UnloadEquip go through _LoadEquip and _UnloadEquip, which change buffs, the
 * bag and htEquip, and then through _LoadEquipModel and _UnloadEquipModel for the visuals.
 * LoadArchive and CheckMailItem rewrite htEquip directly and then rebuild the visuals with the two
 * refresh methods. DisplayTrail shows trail objects on the mounted weapon for one action, and
 * Update hides them again once the action time has passed.
 */
using UnityEngine;
using System.Collections;

public class EquipController
{
	//body的skinnedmeshrender
	SkinnedMeshRenderer bodyRender = null;

    //存储已装备的装备列表。
    Hashtable htEquip = new Hashtable();
	
	//武器的模型Transform信息
	private	Transform	weaponTf_R = null;
	private	Transform	weaponTf_L = null;
    /// <summary>
    /// Refers to the instance mounted under weaponTf_R by the latest weapon model load; the left
    /// copy of a two-handed weapon is not kept here. It is cleared whenever weapon models are
    /// unloaded.
    /// </summary>
    GameObject weaponObj_t = null;
	
    // 角色的默认武器
    int         nDefaultWeaponID = 0;
	
    Actor actor = null;
	
	public static string strDefaultShiZhuangObj = "A001_body02";
	public static string strDefaultShiZhuang	= "A001_body01";
	
	
	//装备的有拖尾效果的武器 记这个的原因是为了可以快速找到 装备里面所有含有拖尾的子物体 用于数据表中的动作数据
	private	NcTrailTexture[] aWeaponTrail_R = null;
	private	NcTrailTexture[] aWeaponTrail_L = null;
	/// <summary>
	/// True only while at least one trail matched the last DisplayTrail call; Update checks it
	/// before comparing the time against fEndTrailTime.
	/// </summary>
	private	bool bDisplayTral = false;
	//关闭特效时间
    private float fEndTrailTime = 0f;
	
	
	/// <summary>
	/// Order matters here: the renderer and mount points must be found before _InitDefaultEquip
	/// loads models onto them.
	/// </summary>
	public EquipController(Actor i_actor)
    {
        actor = i_actor;

        _InitBodyRender();
        _InitWeaponTF();
        _InitDefaultEquip();
    }

    //检查自己身上装备是否有 商城的装备，如果有，查询有没有 邮件中。如果没有，脱下。
    public void CheckMailItem()
    {
        // Body parts are collected first and removed afterwards, because removing from a Hashtable
        // while enumerating it makes the enumerator throw.
        ArrayList tempArray = new ArrayList();
        foreach (DictionaryEntry de in htEquip)
        {
            ItemInfo itemInfo = (ItemInfo)de.Value;
            // An item with a positive nMallPrice stays only if its ID is a key in slMailItem.
            if (itemInfo.nMallPrice > 0 && !Main.itemMgr.slMailItem.ContainsKey(itemInfo.nID))
            {
                tempArray.Add(itemInfo.eBodyPart);
            }
        }
        if (tempArray.Count > 0)
        {
            foreach (BodyPart bodyPart in tempArray)
            {
                // Entries are removed directly, without the buff removal and bag return that
                // _UnloadEquip performs; only the models are rebuilt below.
                htEquip.Remove(bodyPart);                          
            }
            _RefreshWeaponModel();
            _RefreshShiZhuang();
        }
    }
	
	public bool HaveEquip(int i_nID)
	{
		// Linear scan by item ID over all slots; an empty table returns false.
		foreach(DictionaryEntry de in htEquip)
        {
            ItemInfo tempInfo = (ItemInfo)de.Value;
			if( tempInfo.nID == i_nID )
			{
				return true;
			}
		}
		return false;
	}

	public GameObject GetWeaponObj()
	{
		return weaponObj_t;
	}

    public void Update()
    {
        // Trails are hidden on the first frame after fEndTrailTime. For example, a 0.8 s action
        // started at time 10 hides them once Time.time passes 10.8.
        if (bDisplayTral)
        {
            if (Time.time > fEndTrailTime)
            {
                HideTrail();
            }
        }
    }

    public void CreateArchive(EquipArchive i_equipArchive)
    {
        // Only item IDs are saved, and their order follows Hashtable enumeration, which is not
        // defined.
        i_equipArchive.arrEquipList.Clear();
        foreach (DictionaryEntry de in htEquip)
        {
            ItemInfo tempInfo = (ItemInfo)de.Value;
            i_equipArchive.arrEquipList.Add(tempInfo.nID);
        }
    }

    public void LoadArchive(EquipArchive i_equipArchive)
    {
        // Restores the table without applying buffs or touching the bag. IDs with no ItemInfo are
        // dropped, and two IDs for the same body part make Add throw.
        htEquip.Clear();
        foreach (int itemID in i_equipArchive.arrEquipList)
        {
            ItemInfo itemInfo = Main.dataMgr.itemData.GetItemInfo(itemID);
            if (itemInfo != null)
            {
                htEquip.Add(itemInfo.eBodyPart, itemInfo);
            }
        }
        // Visuals are rebuilt from the new table, falling back to the default weapon and texture
        // for empty slots.
        _RefreshWeaponModel();
        _RefreshShiZhuang();
    }

    public void GetRoleStatus(RoleStatus i_roleStatus)
    {
        ItemInfo itemInfo = null;
        // WuQi wins over DoubleHandWuQi, then the default weapon applies; an empty string is used
        // when even the default has no ItemInfo.
        if (htEquip.Contains(BodyPart.WuQi))
        {
            itemInfo = (ItemInfo)htEquip[BodyPart.WuQi];
            i_roleStatus.szDisplayWeapon = itemInfo.szResource;
        }
        else if (htEquip.Contains(BodyPart.DoubleHandWuQi))
        {
            itemInfo = (ItemInfo)htEquip[BodyPart.DoubleHandWuQi];
            i_roleStatus.szDisplayWeapon = itemInfo.szResource;
        }
        else
        {
            itemInfo = Main.dataMgr.itemData.GetItemInfo(nDefaultWeaponID);
            if (itemInfo != null)
            {
                i_roleStatus.szDisplayWeapon = itemInfo.szResource;
            }
            else
            {
                i_roleStatus.szDisplayWeapon = string.Empty;
            }
        }
    }

    public Hashtable GetEquip()
    {
        // Returns the live table, so any change the caller makes skips buffs and models.
        return htEquip;
    }

    public bool UseEquip(ItemInfo i_itemInfo)
    {
        // Emptying the target slot first returns its item to the bag, removes its buffs and keeps
        // the later Add from throwing.
        _UnloadEquip(i_itemInfo.eBodyPart);

        // WuQi and DoubleHandWuQi exclude each other: equipping one unloads the other.
        if (i_itemInfo.eBodyPart == BodyPart.WuQi && htEquip.Contains(BodyPart.DoubleHandWuQi))
        {
            _UnloadEquip(BodyPart.DoubleHandWuQi);
        }
        else if (i_itemInfo.eBodyPart == BodyPart.DoubleHandWuQi && htEquip.Contains(BodyPart.WuQi))
        {
            _UnloadEquip(BodyPart.WuQi);
        }
        _LoadEquip(i_itemInfo);

        return true;
    }

    public bool UnloadEquip(BodyPart i_eBodyPart)
    {
        _UnloadEquip(i_eBodyPart);

        // After unloading, the slot shows its default look again; other body parts need no visual
        // fallback.
        if (i_eBodyPart == BodyPart.ShiZhuang)
        {
            _LoadDefaultShiZhuang();
        }
        else if (i_eBodyPart == BodyPart.WuQi || i_eBodyPart == BodyPart.DoubleHandWuQi)
        {
            _LoadDefaultWeaponModel();
        }
        return true;

    }

    //根据i_strAction去找trail对象，并将其displayOn
    public void DisplayTrail(string i_strAction, float i_fActionTime)
    {
        // Each call starts from hidden; the flag turns true only if a trail object matched.
        bDisplayTral = false;
        // Trail children are matched by exact name. For example, action "Attack1" switches on only
        // objects named "Attack1_Trail" and switches off all the rest.
        string actionName = i_strAction + "_Trail";
        if (aWeaponTrail_R != null)
        {
            foreach (NcTrailTexture trail in aWeaponTrail_R)
            {
                if (trail.gameObject.name.CompareTo(actionName) == 0)
                {
                    trail.gameObject.SetActive(true);
                    bDisplayTral = true;
                }
                else
                {
                    trail.gameObject.SetActive(false);
                }
            }
        }

        if (aWeaponTrail_L != null)
        {
            foreach (NcTrailTexture trail in aWeaponTrail_L)
            {
                if (trail.gameObject.name.CompareTo(actionName) == 0)
                {
                    trail.gameObject.SetActive(true);
                    bDisplayTral = true;
                }
                else
                {
                    trail.gameObject.SetActive(false);
                }
            }
        }
        // The end time is set even when nothing matched; Update ignores it while bDisplayTral is
        // false.
        fEndTrailTime = Time.time + i_fActionTime;
    }

    //隐藏所有的trail
    public void HideTrail()
    {
        if (aWeaponTrail_R != null)
        {
            foreach (NcTrailTexture trail in aWeaponTrail_R)
            {
                trail.gameObject.SetActive(false);
            }
        }

        if (aWeaponTrail_L != null)
        {
            foreach (NcTrailTexture trail in aWeaponTrail_L)
            {
                trail.gameObject.SetActive(false);
            }
        }
        bDisplayTral = false;
    }

    public string GetAttributeInfo(BodyPart i_eBodyPart)
    {
        // Returns an empty string for a slot with no entry or a null entry.
        if (!htEquip.Contains(i_eBodyPart))
        {
            return string.Empty;
        }
        ItemInfo itemInfo = (ItemInfo)htEquip[i_eBodyPart];
        if (itemInfo == null)
        {
            return string.Empty;
        }
        return itemInfo.GetEquipAttributeInfo();
    }

    private void _InitBodyRender()
    {
        // Only active child renderers are searched, since includeInactive is not passed; the first
        // one with the matching name is kept.
        SkinnedMeshRenderer[] skmrArray = actor.GetObject().GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer skmr in skmrArray)
        {
            if (skmr.gameObject.name.CompareTo(strDefaultShiZhuangObj) == 0)
            {
                bodyRender = skmr;
                break;
            }
        }
    }

    private void _InitWeaponTF()
    {
		Transform[]	arrTF = actor.GetObject().GetComponentsInChildren<Transform>();
		foreach( Transform tf in arrTF )
		{
			// Finds the two mount points by exact name and stops once both are found. A missing
			// one stays null, and weapons are then not mounted there.
			if( tf.gameObject.name.CompareTo("weaponPoint_R") == 0 )
			{
				weaponTf_R = tf;
			}
			else if( tf.gameObject.name.CompareTo("weaponPoint_L") == 0 )
			{
				weaponTf_L = tf;
			}
			
			if( weaponTf_L != null && weaponTf_R != null )
			{
				break;
			}
		}
    }

    private void _InitDefaultEquip()
    {
        // Without NPC data the actor gets no default equipment, and nDefaultWeaponID stays 0.
        NPCInfo npcInfo = Main.dataMgr.npcData.GetNPCInfo(actor.GetID());
        if (npcInfo != null)
        {
            for (int i = 0; i < npcInfo.arrDefaultEquipID.Length; ++i)
            {
                // A zero entry marks an empty slot and is skipped.
                if (npcInfo.arrDefaultEquipID[i] == 0)
                {
                    continue;
                }
                ItemInfo equipItem = Main.dataMgr.itemData.GetItemInfo(npcInfo.arrDefaultEquipID[i]);
                if (equipItem != null)
                {
                    // Goes through _LoadEquip, so the item's buffs are applied and the item is
                    // added to htEquip.
                    _LoadEquip(equipItem);
                }
            }
            nDefaultWeaponID = npcInfo.nDefaultWeapon;
        }

        // These two calls act only on slots that are still empty after the defaults above.
        _LoadDefaultShiZhuang();
        _LoadDefaultWeaponModel();

        // Runs last, after all default equipment and its buffs are in place.
        actor.attrCtrl.HPMPToFull();
    }

    //时装类装备 读取默认时装
    private void _LoadDefaultShiZhuang()
    {
        // Does nothing if a ShiZhuang item is equipped or no body renderer was found. Setting
        // sharedMaterial changes the material that every renderer using it shares.
        if (!htEquip.Contains(BodyPart.ShiZhuang) && bodyRender != null)
        {
            Texture tempTexture = (Texture)Main.assetMgr.queryConstAsset(strDefaultShiZhuang, ABdataType.RoleTexture);
            if (tempTexture != null)
            {
                bodyRender.sharedMaterial.mainTexture = tempTexture;
            }
        }
    }

    //武器类装备 读取游戏默认武器 
    private void _LoadDefaultWeaponModel()
    {
        // Acts only when neither weapon slot is filled; an unknown default ID leaves the mount
        // points empty.
        if (!htEquip.Contains(BodyPart.WuQi) && !htEquip.Contains(BodyPart.DoubleHandWuQi))
        {
            ItemInfo itemInfo = Main.dataMgr.itemData.GetItemInfo(nDefaultWeaponID);
            if (itemInfo != null)
            {
                _LoadEquipModel(itemInfo);
            }
        }
    }

    
    //刷新武器模型
    private void _RefreshWeaponModel()
    {
        // Clearing the WuQi model empties both mount points, so the left copy of a double-handed
        // weapon is removed as well.
        _UnloadEquipModel(BodyPart.WuQi);
        ItemInfo itemInfo = null;
        if (htEquip.Contains(BodyPart.WuQi))
        {
            itemInfo = (ItemInfo)htEquip[BodyPart.WuQi];
        }
        else if (htEquip.Contains(BodyPart.DoubleHandWuQi))
        {
            itemInfo = (ItemInfo)htEquip[BodyPart.DoubleHandWuQi];
        }
        else
        {
            itemInfo = Main.dataMgr.itemData.GetItemInfo(nDefaultWeaponID);
        }
        if (itemInfo != null)
        {
            _LoadEquipModel(itemInfo);
        }
    }

    private void _RefreshShiZhuang()
    {
        if (bodyRender == null)
        {
            return;
        }

        ItemInfo itemInfo = null;
        if (htEquip.Contains(BodyPart.ShiZhuang))
        {
            itemInfo = (ItemInfo)htEquip[BodyPart.ShiZhuang];

            // Loads the equipped texture; if it cannot be found, the current texture stays as it
            // is.
            _LoadEquipModel(itemInfo);
        }
        else
        {
            Texture tempTexture = (Texture)Main.assetMgr.queryConstAsset(strDefaultShiZhuang, ABdataType.RoleTexture);
            if (tempTexture != null)
            {
                bodyRender.sharedMaterial.mainTexture = tempTexture;
            }
        }
    }

    private void _LoadEquip(ItemInfo i_equipItem)
    {
        //装备附有的buff
        for (int i = 0; i < i_equipItem.arrBuffID.Length; ++i)
        {
            // Callers must have emptied the slot already, because the Hashtable Add that follows
            // throws on a filled body part.
            actor.buffCtrl.AddBuff(i_equipItem.arrBuffID[i], actor, 100, true);
        }

        //存储装备信息到列表
        htEquip.Add(i_equipItem.eBodyPart, i_equipItem);

        //装备模型
        _LoadEquipModel(i_equipItem);
    }

    /// <summary>
    /// Does the reverse of _LoadEquip: it removes the item's buffs, returns one of the item to the
    /// bag through ObtainItem and drops it from htEquip.
    /// </summary>
    private bool _UnloadEquip(BodyPart i_eBodyPart)
    {
        if (htEquip.Contains(i_eBodyPart))
        {
            ItemInfo itemInfo = (ItemInfo)htEquip[i_eBodyPart];

            //去除装备附有的buff
            for (int i = 0; i < itemInfo.arrBuffID.Length; ++i)
            {
                actor.buffCtrl.RemoveBuff(itemInfo.arrBuffID[i], true);
            }

            //将卸载的装备放入包包
            Main.itemMgr.ObtainItem(itemInfo.nID, 1);

            //列表中去除装备
            htEquip.Remove(i_eBodyPart);
        }

        // Runs even when the slot was empty, so for a weapon part the default weapon model is
        // cleared too; UnloadEquip reloads the default afterwards.
        _UnloadEquipModel(i_eBodyPart);
        return true;
    }

    //装载武器或者衣服上去
    private bool _LoadEquipModel(ItemInfo i_itemInfo)
    {
        // Both weapon kinds need a resource name and a loaded asset; otherwise the method returns
        // false and leaves the mounted objects untouched. Nothing already under the mount points
        // is removed here, so callers must unload first.
        if (i_itemInfo.eBodyPart == BodyPart.WuQi || i_itemInfo.eBodyPart == BodyPart.DoubleHandWuQi)
        {
            if (i_itemInfo.szResource == null || i_itemInfo.szResource.CompareTo(string.Empty) == 0)
            {
                return false;
            }
            Object obj_t = Main.assetMgr.queryConstAsset(i_itemInfo.szResource, ABdataType.Weapon);
            if (obj_t == null)
            {
                return false;
            }
			aWeaponTrail_R = null;
            aWeaponTrail_L = null;
            //生成武器到挂接点下面
            if (weaponTf_R != null)
            {
                GameObject obj_new = GameObject.Instantiate(obj_t) as GameObject;
                obj_new.transform.parent = weaponTf_R;
                obj_new.transform.localPosition = Vector3.zero;
                obj_new.transform.localRotation = Quaternion.identity;
                weaponObj_t = obj_new;
				// Inactive trail children are included so DisplayTrail can switch them on later.
				aWeaponTrail_R = obj_new.GetComponentsInChildren<NcTrailTexture>(true); 
            }
			
			// A two-handed weapon gets a second instance under the left mount; a one-handed weapon
			// leaves aWeaponTrail_L null.
			if( i_itemInfo.eBodyPart == BodyPart.DoubleHandWuQi && weaponTf_L != null)
            {
                GameObject obj_new = GameObject.Instantiate(obj_t) as GameObject;
                obj_new.transform.parent = weaponTf_L;
                obj_new.transform.localPosition = Vector3.zero;
                obj_new.transform.localRotation = Quaternion.identity;
				aWeaponTrail_L = obj_new.GetComponentsInChildren<NcTrailTexture>(true); 
            }
			
			// A new weapon starts with every trail hidden.
			HideTrail();
        }
        else if (i_itemInfo.eBodyPart == BodyPart.ShiZhuang)
        {
            // A ShiZhuang item with a missing texture returns false and keeps the current texture.
            Texture tempTexture = (Texture)Main.assetMgr.queryConstAsset(i_itemInfo.szResource, ABdataType.RoleTexture);
            if (tempTexture == null)
            {
                return false;
            }
            if (bodyRender != null)
            {
                bodyRender.sharedMaterial.mainTexture = tempTexture;
            }
        }
        return true;
    }

    //从挂接点上卸载掉武器或者衣服
    private bool _UnloadEquipModel(BodyPart i_eBodyPart)
    {
        // Only weapon parts have objects to remove; a ShiZhuang texture is replaced, not unloaded.
        if (i_eBodyPart == BodyPart.WuQi || i_eBodyPart == BodyPart.DoubleHandWuQi)
        {
            if (weaponTf_L != null)
            {
                // DestroyImmediate removes the child at once, so childCount drops on each pass.
                // Destroy waits until the end of the frame, so with it this loop would never end.
                while (weaponTf_L.childCount > 0)
                {
                    GameObject.DestroyImmediate(weaponTf_L.GetChild(0).gameObject);
                }
            }
            if (weaponTf_R != null)
            {
                while (weaponTf_R.childCount > 0)
                {
                    GameObject.DestroyImmediate(weaponTf_R.GetChild(0).gameObject);
                }
            }
			
			// The trail arrays and weaponObj_t referred to the destroyed objects, so they are
			// cleared along with them.
			aWeaponTrail_R = null;
			aWeaponTrail_L = null;
			weaponObj_t = null;
        }

        return true;
    }
}
