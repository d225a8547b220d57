using UnityEngine;
using System.Collections;

/// <summary>
/// 角色: a plain object that holds its scene object and its controllers. ActorComponent on the
/// object drives Update each frame. The controllers are built in a fixed order: attributes and
/// buffs before equipment (default equipment adds buffs, then fills HP), input last.
/// </summary>
public class Actor
{
	//names and HP bars are shown within this range of the hero
	public static float s_fDisplayNameDistance = 15f;

	int nID = 0;
	string strRefName = string.Empty;
	NPCInfo npcInfo = null;
	GameObject obj = null;
	bool bModelLoaded = false;
	bool bHide = false;
	RoleStatus roleStatus = new RoleStatus();

	public ActorAI ai = null;
	public AnimationController aniCtrl = null;
	public AttributeController attrCtrl = null;
	public BuffController buffCtrl = null;
	public DeathController deathCtrl = null;
	public EquipController equipCtrl = null;
	public MoveController moveCtrl = null;
	public StateController stateCtrl = null;
	public InputController inputCtrl = null;
	public SkillController skillCtrl = null;
	public ShortcutController shortcutCtrl = null;
	public Fighter fighter = null;

	public Actor(int i_nID, Vector3 i_v3Pos, float i_fAngle, string i_strRefName)
	{
		nID = i_nID;
		strRefName = i_strRefName == null ? string.Empty : i_strRefName;
		npcInfo = Main.dataMgr.npcData.GetNPCInfo(i_nID);

		_CreateObject(i_v3Pos, i_fAngle);
		attrCtrl = new AttributeController(this);
		buffCtrl = new BuffController(this);
		equipCtrl = new EquipController(this);
		stateCtrl = new StateController(this);
		moveCtrl = new MoveController(this);
		aniCtrl = new AnimationController(this);
		deathCtrl = new DeathController(this);
		ai = new ActorAI(this);
		skillCtrl = new SkillController(this);
		shortcutCtrl = new ShortcutController(this);
		fighter = new Fighter(this);
		inputCtrl = new InputController(this);

		aniCtrl.Stand();
	}

	public int GetID()
	{
		return nID;
	}

	public string GetRefName()
	{
		return strRefName;
	}

	public NPCInfo GetNPCInfo()
	{
		return npcInfo;
	}

	public NPCType GetNpcType()
	{
		return npcInfo != null ? npcInfo.eNPCType : NPCType.Normal;
	}

	public GameObject GetObject()
	{
		if (obj == null)
		{
			return null;
		}
		return obj;
	}

	public bool IsBeControlled()
	{
		return Main.actorMgr.GetCurControlActor() == this;
	}

	public bool IsHide()
	{
		return bHide;
	}

	// The cursor is over this actor (every frame while it stays there): show its name and HP bar.
	public void MouseEnter()
	{
		Main.MouseSet.ChangeMousesor(MouseType.Default);
		if (!roleStatus.bDisplayHP && !stateCtrl.IsDead() && !IsBeControlled() && FightUIInterface.uiInterface != null)
		{
			RoleStatus status = GetRoleStatus();
			status.bDisplayHP = true;
			status.bDisplayName = true;
			FightUIInterface.UpdateRoleNameVisible(status);
		}
	}

	// Killed at once (traps).
	public void Dead()
	{
		deathCtrl.Dead();
	}

	public void Update()
	{
		if (bHide)
		{
			return;
		}
		attrCtrl.Update();
		buffCtrl.Update();
		stateCtrl.Update();
		ai.Update();
		moveCtrl.Update();
		fighter.Update();
		equipCtrl.Update();
		if (IsBeControlled())
		{
			inputCtrl.Update();
		}
	}

	// The one status object of this actor, refreshed.
	public RoleStatus GetRoleStatus()
	{
		attrCtrl.GetRoleStatus(roleStatus);
		equipCtrl.GetRoleStatus(roleStatus);
		buffCtrl.GetRoleStatus(roleStatus);
		roleStatus.obj = GetObject();
		return roleStatus;
	}

	public void Hide()
	{
		if (bHide)
		{
			return;
		}
		bHide = true;
		moveCtrl.StopMoving();
		if (obj != null)
		{
			ActorManager.HideBar(obj);
			obj.SetActive(false);
		}
	}

	public void Display()
	{
		if (!bHide)
		{
			return;
		}
		bHide = false;
		if (obj != null)
		{
			obj.SetActive(true);
		}
		aniCtrl.Stand();
	}

	// Party objects are kept across scene loads.
	public void KeepObject()
	{
		if (obj != null)
		{
			Object.DontDestroyOnLoad(obj);
		}
	}

	public void DestroyObject()
	{
		if (obj != null)
		{
			ActorManager.HideBar(obj);
			Object.Destroy(obj);
		}
		obj = null;
	}

	// Hangs the role model under the object once its bundle is loaded; true when done.
	public bool LoadModel()
	{
		if (bModelLoaded || obj == null || npcInfo == null || npcInfo.szModel == string.Empty || Main.assetMgr == null)
		{
			return bModelLoaded;
		}
		GameObject asset = Main.assetMgr.queryNormalAsset(npcInfo.szModel, ABdataType.Character) as GameObject;
		if (asset == null)
		{
			return false;
		}
		Transform prefab = asset.transform.Find(npcInfo.szModel);
		GameObject model = (GameObject)Object.Instantiate(prefab != null ? prefab.gameObject : asset);
		CharacterController cc = model.GetComponent<CharacterController>();
		if (cc != null)
		{
			cc.enabled = false;
		}
		model.name = npcInfo.szModel;
		model.transform.parent = obj.transform;
		model.transform.localPosition = Vector3.zero;
		model.transform.localRotation = Quaternion.identity;
		bModelLoaded = true;
		return true;
	}

	void _CreateObject(Vector3 i_v3Pos, float i_fAngle)
	{
		obj = new GameObject(nID.ToString());
		obj.layer = ActorManager.s_nActorLayer;
		obj.transform.position = i_v3Pos;
		obj.transform.eulerAngles = new Vector3(0f, i_fAngle, 0f);
		obj.AddComponent<CharacterController>();
		obj.AddComponent<Animation>();
		obj.AddComponent<ActorComponent>().SetActor(this);
		LoadModel();
	}
}
