using UnityEngine;
using System.Collections;

/// <summary>
/// 角色管理: creates, finds, shows and hides the actors of the scene and keeps the party (hero
/// first) across scenes. Actors are registered as soon as they are made; their models come later.
/// </summary>
public class ActorManager
{
	public static int s_nActorLayer = 13;
	public static LayerMask s_ClickLayerMask = (1 << 13) | (1 << 14);
	public static LayerMask s_ItemLayerMask = 1 << 14;
	public static LayerMask s_TerrainLayerMask = 1 << 8;

	//the hero and the companions who can join him
	public static int[] s_arrPartyID = { 10100, 10200, 10300, 10400, 10500 };
	//buff of the one-hit cheat
	public static int s_nMiaoGuaiBuffID = 901;
	//exp for an enemy killed = its level * this
	public static int s_nKillExpPerLevel = 10;
	//enemy panels on the HUD (GetBossStatus gives no more)
	public static int s_nMaxBossStatus = 3;
	//a team shown by DisplayTeam stands this far ahead of the hero
	public static float s_fTeamDistance = 6f;

	//every actor in the scene, party included
	ArrayList arrActor = new ArrayList();
	ArrayList arrParty = new ArrayList();
	//actors that can fight (Tab targets)
	public ArrayList arrFightActor = new ArrayList();
	Actor curControlActor = null;
	Actor selectedActor = null;
	Actor mouseEnterActor = null;
	Hashtable htFavorability = new Hashtable();
	//names set by tasks, by NPC id
	Hashtable htActorName = new Hashtable();
	//team id -> the actors DisplayTeam made for it in this scene
	Hashtable htTeamActor = new Hashtable();
	bool bWuDi = false;
	bool bListenAsset = false;

	public static bool IsPartyID(int i_nID)
	{
		return System.Array.IndexOf(s_arrPartyID, i_nID) >= 0;
	}

	// Takes a destroyed or hidden actor's HP bar off the HUD.
	public static void HideBar(GameObject i_obj)
	{
		if (FightUIInterface.uiInterface != null)
		{
			FightUIInterface.HideRoleNameHP(i_obj);
		}
	}

	// New game: no actors, no party, no favour. The data tables are not loaded yet.
	public void Init()
	{
		foreach (Actor actor in arrActor)
		{
			actor.DestroyObject();
		}
		arrActor.Clear();
		arrParty.Clear();
		arrFightActor.Clear();
		curControlActor = null;
		selectedActor = null;
		mouseEnterActor = null;
		htFavorability.Clear();
		htActorName.Clear();
		htTeamActor.Clear();
		bWuDi = false;
	}

	// The scene is loaded: make the hero on a new game and bring the party in.
	public void EnterScene()
	{
		//the menu level holds no party
		if (Application.loadedLevelName == "MainMenu")
		{
			return;
		}
		if (!bListenAsset && Main.assetMgr != null)
		{
			Main.assetMgr.AssetLoadFinish += OnAssetLoadFinish;
			bListenAsset = true;
		}
		if (arrParty.Count == 0)
		{
			curControlActor = _AddPartyMember(s_arrPartyID[0], Vector3.zero);
		}
		foreach (Actor actor in arrParty)
		{
			if (!arrActor.Contains(actor))
			{
				arrActor.Add(actor);
			}
			actor.Display();
			actor.moveCtrl.StopMoving();
		}
		Main.bUpdateUI = true;
		Main.bUpdateMiniMap = true;
	}

	// Before a scene load: the scene's actors go, the party stays.
	public void SwitchScene()
	{
		SetSelectedActor(null);
		mouseEnterActor = null;
		foreach (Actor actor in arrActor)
		{
			if (!arrParty.Contains(actor))
			{
				actor.DestroyObject();
				arrFightActor.Remove(actor);
			}
			else
			{
				actor.moveCtrl.StopMoving();
			}
		}
		arrActor = new ArrayList(arrParty);
		htTeamActor.Clear();
	}

	// A window or a story part opened: the hero stops.
	public void OpenUI()
	{
		if (curControlActor != null)
		{
			curControlActor.moveCtrl.StopMoving();
		}
	}

	/// <summary>
	/// Makes an actor of the NPC id at once. i_nFight 1: it is in the fight from the start;
	/// i_nAngle: facing in degrees; i_strRefName: its name for Display/HideActorsByNameList.
	/// </summary>
	public Actor CreateActor(Vector3 i_v3Pos, int i_nID, int i_nFight, int i_nAngle, string i_strRefName)
	{
		Actor actor = _NewActor(i_v3Pos, i_nID, i_nAngle, i_strRefName);
		if (actor != null && i_nFight == 1)
		{
			actor.stateCtrl.EnterFight();
		}
		return actor;
	}

	public Actor GetMajor()
	{
		return arrParty.Count > 0 ? (Actor)arrParty[0] : null;
	}

	public Actor GetCurControlActor()
	{
		return curControlActor;
	}

	public Actor GetCurSelectedActor()
	{
		return selectedActor;
	}

	public void SetSelectedActor(Actor i_actor)
	{
		if (i_actor == selectedActor)
		{
			return;
		}
		if (selectedActor != null)
		{
			selectedActor.inputCtrl.CancelSelected();
		}
		selectedActor = i_actor;
		if (selectedActor != null)
		{
			selectedActor.inputCtrl.Selected();
		}
		Main.bUpdateUI = true;
	}

	public void SetMouseEnterActor(Actor i_actor)
	{
		mouseEnterActor = i_actor;
	}

	// Shown actors of the NPC id.
	public ArrayList GetActorsFromID(int i_nID)
	{
		ArrayList arr = new ArrayList();
		foreach (Actor actor in arrActor)
		{
			if (actor.GetID() == i_nID && !actor.IsHide())
			{
				arr.Add(actor);
			}
		}
		return arr;
	}

	// All actors of the NPC id, hidden ones too (tasks place them before showing them).
	public ArrayList GetTaskActorsFromID(int i_nID)
	{
		ArrayList arr = new ArrayList();
		foreach (Actor actor in arrActor)
		{
			if (actor.GetID() == i_nID)
			{
				arr.Add(actor);
			}
		}
		return arr;
	}

	public ArrayList GetMajorMinorActors()
	{
		return new ArrayList(arrParty);
	}

	public RoleStatus GetMajorStatus()
	{
		Actor major = GetMajor();
		return major != null ? major.GetRoleStatus() : null;
	}

	public ArrayList GetMinorStatus()
	{
		ArrayList arr = new ArrayList();
		for (int i = 1; i < arrParty.Count; ++i)
		{
			arr.Add(((Actor)arrParty[i]).GetRoleStatus());
		}
		return arr;
	}

	public RoleStatus GetMajorMinorStatus(int i_nID)
	{
		Actor actor = _GetPartyActor(i_nID);
		return actor != null ? actor.GetRoleStatus() : null;
	}

	// Enemies for the top panel: the bosses in the fight and the selected enemy; null when none.
	public ArrayList GetBossStatus()
	{
		Actor major = GetCurControlActor();
		if (major == null)
		{
			return null;
		}
		ArrayList arr = new ArrayList();
		foreach (Actor actor in arrFightActor)
		{
			if (actor.stateCtrl.IsInFight() && major.attrCtrl.IsEnemy(actor) && (_IsBoss(actor.GetID()) || actor == selectedActor))
			{
				arr.Add(actor.GetRoleStatus());
			}
		}
		if (selectedActor != null && !selectedActor.stateCtrl.IsDead() && major.attrCtrl.IsEnemy(selectedActor) && !arr.Contains(selectedActor.GetRoleStatus()))
		{
			arr.Insert(0, selectedActor.GetRoleStatus());
		}
		if (arr.Count > s_nMaxBossStatus)
		{
			arr.RemoveRange(s_nMaxBossStatus, arr.Count - s_nMaxBossStatus);
		}
		return arr.Count > 0 ? arr : null;
	}

	/// <summary>
	/// Actors with a floating name or HP bar: names within s_fDisplayNameDistance of the hero;
	/// bars for the selected and hovered actors and for enemies fighting near him.
	/// </summary>
	public ArrayList GetAllDisplayHPNameActors()
	{
		ArrayList arr = new ArrayList();
		Actor major = GetCurControlActor();
		foreach (Actor actor in arrActor)
		{
			if (actor == major || actor.IsHide() || actor.GetObject() == null)
			{
				continue;
			}
			RoleStatus status = actor.GetRoleStatus();
			bool bNear = major != null && major.GetObject() != null && actor.moveCtrl.GetDistance(major) <= Actor.s_fDisplayNameDistance;
			bool bPointed = actor == selectedActor || actor == mouseEnterActor;
			status.bDisplayName = bNear || bPointed;
			status.bDisplayHP = !actor.stateCtrl.IsDead() && (bPointed || (bNear && actor.stateCtrl.IsInFight() && major.attrCtrl.IsEnemy(actor)));
			if (status.bDisplayName || status.bDisplayHP)
			{
				arr.Add(status);
			}
		}
		return arr;
	}

	public ArrayList GetAllActorStatus()
	{
		ArrayList arr = new ArrayList();
		foreach (Actor actor in arrActor)
		{
			if (!actor.IsHide() && actor.GetObject() != null)
			{
				arr.Add(actor.GetRoleStatus());
			}
		}
		return arr;
	}

	// True when no actor of the id lives.
	public bool IsActorDead(int i_nID)
	{
		foreach (Actor actor in GetTaskActorsFromID(i_nID))
		{
			if (!actor.stateCtrl.IsDead())
			{
				return false;
			}
		}
		return true;
	}

	public bool IsMajorDead()
	{
		Actor major = GetMajor();
		return major != null && major.stateCtrl.IsDead();
	}

	// True when no actor of the team lives: the ones DisplayTeam made, else any of the team's NPC ids.
	public bool IsTeamDead(int i_nTeamID)
	{
		if (htTeamActor.Contains(i_nTeamID))
		{
			foreach (Actor actor in (ArrayList)htTeamActor[i_nTeamID])
			{
				if (!actor.stateCtrl.IsDead())
				{
					return false;
				}
			}
			return true;
		}
		foreach (int nID in _GetTeamNPCIDs(i_nTeamID))
		{
			if (!IsActorDead(nID))
			{
				return false;
			}
		}
		return true;
	}

	// HP / MaxHP of the first actor of the id; 0 when there is none.
	public float GetActorHPRatio(int i_nID)
	{
		ArrayList arr = GetTaskActorsFromID(i_nID);
		if (arr.Count == 0)
		{
			return 0f;
		}
		AttributeController attr = ((Actor)arr[0]).attrCtrl;
		return (float)attr.GetAttribute(AttributeType.HP) / attr.GetMaxHP();
	}

	public void SetMajorHPPercent(int i_nPercent)
	{
		Actor major = GetMajor();
		if (major != null)
		{
			major.attrCtrl.SetHP(major.attrCtrl.GetMaxHP() * i_nPercent / 100);
		}
	}

	/// <summary>
	/// Exp for the living party (i_nActorID 0) or one member; i_bShare splits it among them.
	/// </summary>
	public void AddExp(int i_nExp, bool i_bShare, int i_nActorID)
	{
		ArrayList arr = new ArrayList();
		foreach (Actor actor in arrParty)
		{
			if (!actor.stateCtrl.IsDead() && (i_nActorID == 0 || actor.GetID() == i_nActorID))
			{
				arr.Add(actor);
			}
		}
		if (arr.Count == 0)
		{
			return;
		}
		int nExp = i_bShare ? i_nExp / arr.Count : i_nExp;
		foreach (Actor actor in arr)
		{
			int nLevels = actor.attrCtrl.AddExp(nExp);
			if (FightUIInterface.uiInterface != null && actor.GetObject() != null)
			{
				FightUIInterface.MakeRoleAddExpPrompt(actor.GetRoleStatus(), nExp);
				if (nLevels > 0)
				{
					FightUIInterface.MakeRoleLevelPrompt(actor.GetRoleStatus());
				}
			}
		}
		Main.bUpdateUI = true;
	}

	public void SetActorName(int i_nID, string i_strName)
	{
		htActorName[i_nID] = i_strName;
		foreach (Actor actor in GetTaskActorsFromID(i_nID))
		{
			actor.attrCtrl.SetName(i_strName);
		}
	}

	// Shows the hidden actors of the id, or makes one near the hero; a companion joins the party.
	public void DisplayActor(int i_nID)
	{
		ArrayList arr = GetTaskActorsFromID(i_nID);
		if (arr.Count > 0)
		{
			foreach (Actor actor in arr)
			{
				_DisplayActor(actor);
			}
			return;
		}
		if (IsPartyID(i_nID))
		{
			Actor actor = _AddPartyMember(i_nID, _GetPosNearMajor(2f));
			if (actor != null)
			{
				actor.ai.FollowMajor();
			}
		}
		else
		{
			_NewActor(_GetPosNearMajor(2f), i_nID, 0, string.Empty);
		}
	}

	public void DisplayActorsByIDList(ArrayList i_arrID)
	{
		foreach (int nID in i_arrID)
		{
			DisplayActor(nID);
		}
	}

	public void DisplayActorsByNameList(ArrayList i_arrName)
	{
		foreach (Actor actor in arrActor)
		{
			if (i_arrName.Contains(actor.GetRefName()))
			{
				_DisplayActor(actor);
			}
		}
	}

	// Shows the team again if it was made in this scene, else makes it (boss in the middle) ahead of the hero.
	public void DisplayTeam(int i_nTeamID)
	{
		FightTeamInfo info = Main.dataMgr.teamData.GetTeamInfo(i_nTeamID);
		if (info == null)
		{
			Debug.LogError("No team " + i_nTeamID);
			return;
		}
		if (htTeamActor.Contains(i_nTeamID))
		{
			foreach (Actor actor in (ArrayList)htTeamActor[i_nTeamID])
			{
				_DisplayActor(actor);
			}
			return;
		}
		Actor major = GetMajor();
		Vector3 v3Center = Vector3.zero;
		if (major != null && major.moveCtrl.GetTransform() != null)
		{
			v3Center = major.moveCtrl.GetPosition() + major.moveCtrl.GetTransform().forward * s_fTeamDistance;
		}
		ArrayList arrID = new ArrayList();
		foreach (TeamNPC teamNPC in info.allTeamNPCs)
		{
			for (int i = 0; i < teamNPC.nCount; ++i)
			{
				arrID.Add(teamNPC.nNPCID);
			}
		}
		ArrayList arrTeam = new ArrayList();
		if (info.nBossID != 0)
		{
			arrTeam.Add(CreateActor(v3Center, info.nBossID, 0, 0, string.Empty));
		}
		for (int i = 0; i < arrID.Count; ++i)
		{
			Vector3 v3Offset = MoveAI.VectorRotate(Vector3.forward * 2f, Mathf.PI * 2f * i / arrID.Count);
			arrTeam.Add(CreateActor(v3Center + v3Offset, (int)arrID[i], 0, 0, string.Empty));
		}
		while (arrTeam.Contains(null))
		{
			arrTeam.Remove(null);
		}
		htTeamActor[i_nTeamID] = arrTeam;
	}

	public void HideActor(int i_nID)
	{
		foreach (Actor actor in GetTaskActorsFromID(i_nID))
		{
			_HideActor(actor);
		}
	}

	public void HideActorsByIDList(ArrayList i_arrID)
	{
		foreach (int nID in i_arrID)
		{
			HideActor(nID);
		}
	}

	public void HideActorsByNameList(ArrayList i_arrName)
	{
		foreach (Actor actor in arrActor)
		{
			if (i_arrName.Contains(actor.GetRefName()))
			{
				_HideActor(actor);
			}
		}
	}

	public void HideTeam(int i_nTeamID)
	{
		if (htTeamActor.Contains(i_nTeamID))
		{
			foreach (Actor actor in (ArrayList)htTeamActor[i_nTeamID])
			{
				_HideActor(actor);
			}
			return;
		}
		foreach (int nID in _GetTeamNPCIDs(i_nTeamID))
		{
			HideActor(nID);
		}
	}

	/// <summary>
	/// The actor says its line for the occasion (TalkAI table) in a head bubble: with a chance of
	/// i_nOdds percent (0 = always), for i_nTime seconds (0 = the bubble's default).
	/// </summary>
	public void Talk(Actor i_actor, TalkAIType i_eType, int i_nOdds, int i_nTime)
	{
		TalkAIInfo info = Main.dataMgr.talkAIData.GetTalkAIInfo(i_actor.GetID(), i_eType);
		if (info == null || i_actor.GetObject() == null || FightUIInterface.uiInterface == null)
		{
			return;
		}
		if (i_nOdds > 0 && Random.Range(0, 100) >= i_nOdds)
		{
			return;
		}
		string strText = Localization.Localize(info.szText);
		if (i_nTime > 0)
		{
			FightUIInterface.ShowNpcHeadWindow(i_actor.GetObject(), strText, i_nTime);
		}
		else
		{
			FightUIInterface.ShowNpcHeadWindow(i_actor.GetObject(), strText);
		}
	}

	public int GetFavorability(FavorabilityType i_eType)
	{
		return htFavorability.Contains(i_eType) ? (int)htFavorability[i_eType] : 0;
	}

	public void ChangeFavorability(FavorabilityType i_eType, int i_nValue)
	{
		if (i_eType != FavorabilityType.None)
		{
			htFavorability[i_eType] = GetFavorability(i_eType) + i_nValue;
		}
	}

	public void Test_SetFavorability(FavorabilityType i_eType, int i_nValue)
	{
		if (i_eType != FavorabilityType.None)
		{
			htFavorability[i_eType] = i_nValue;
		}
	}

	// The party takes no damage.
	public void Test_WuDi()
	{
		bWuDi = true;
	}

	public bool IsWuDi()
	{
		return bWuDi;
	}

	// The party kills with one hit.
	public void Test_MiaoGuai()
	{
		foreach (Actor actor in arrParty)
		{
			actor.buffCtrl.AddBuff(s_nMiaoGuaiBuffID, actor, 100, true);
		}
	}

	public void Test_ToNormal()
	{
		bWuDi = false;
		foreach (Actor actor in arrParty)
		{
			actor.buffCtrl.RemoveBuff(s_nMiaoGuaiBuffID, true);
		}
	}

	// The controlled actor's shortcut bar.
	public ShortcutItem[] GetSkillList(int i_nIndex)
	{
		Actor actor = GetCurControlActor();
		return actor != null ? actor.shortcutCtrl.GetShortcutList() : new ShortcutItem[0];
	}

	public void AddItemShortcut(int i_nActorID, int i_nItemID, int i_nIndex)
	{
		Actor actor = _GetPartyActor(i_nActorID);
		if (actor != null)
		{
			actor.shortcutCtrl.AddItemShortcut(i_nItemID, i_nIndex);
		}
	}

	public void AddSkillShortcut(int i_nActorID, int i_nSkillID, int i_nIndex)
	{
		Actor actor = _GetPartyActor(i_nActorID);
		if (actor != null)
		{
			actor.shortcutCtrl.AddSkillShortcut(i_nSkillID, i_nIndex);
		}
	}

	public void RemoveShortcut(int i_nActorID, int i_nIndex)
	{
		Actor actor = _GetPartyActor(i_nActorID);
		if (actor != null)
		{
			actor.shortcutCtrl.RemoveShortcut(i_nIndex);
		}
	}

	public void SetRightButtonShortcut(int i_nIndex, bool i_bSet)
	{
		if (curControlActor != null)
		{
			curControlActor.shortcutCtrl.SetRightButtonShortcut(i_nIndex, i_bSet);
		}
	}

	public void UseShortcutItem(int i_nIndex)
	{
		if (curControlActor != null)
		{
			curControlActor.shortcutCtrl.UseShortcutItem(i_nIndex);
		}
	}

	public ArrayList GetNeiGong(int i_nActorID)
	{
		Actor actor = _GetPartyActor(i_nActorID);
		return actor != null ? actor.skillCtrl.GetNeiGong() : new ArrayList();
	}

	public NeiGong GetCurNeiGong(int i_nActorID)
	{
		Actor actor = _GetPartyActor(i_nActorID);
		return actor != null ? actor.skillCtrl.GetCurNeiGong() : null;
	}

	public bool SetCurNeiGong(int i_nActorID, int i_nNeiGongID)
	{
		Actor actor = _GetPartyActor(i_nActorID);
		return actor != null && actor.skillCtrl.SetCurNeiGong(i_nNeiGongID);
	}

	// Cheat: the controlled actor learns the martial art, or the move at the level.
	public void Test_LearnSkill(int i_nID, int i_nLevel)
	{
		if (curControlActor != null && !curControlActor.skillCtrl.LearnWuGong(i_nID))
		{
			curControlActor.skillCtrl.LearnSkill(i_nID, i_nLevel);
		}
	}


	public bool UseItem(int i_nActorID, int i_nItemID)
	{
		Actor actor = _GetPartyActor(i_nActorID);
		return actor != null && Main.itemMgr.UseItem(actor, i_nItemID);
	}

	public bool CanUseItem(int i_nActorID, int i_nItemID)
	{
		Actor actor = _GetPartyActor(i_nActorID);
		return actor != null && Main.itemMgr.CanUseItem(actor, i_nItemID);
	}

	public Hashtable GetEquip(int i_nActorID)
	{
		Actor actor = _GetPartyActor(i_nActorID);
		return actor != null ? actor.equipCtrl.GetEquip() : new Hashtable();
	}

	public bool UnloadEquip(int i_nActorID, BodyPart i_eBodyPart)
	{
		Actor actor = _GetPartyActor(i_nActorID);
		if (actor == null)
		{
			return false;
		}
		Main.bUpdateUI = true;
		return actor.equipCtrl.UnloadEquip(i_eBodyPart);
	}

	// From DeathController: out of the fight, bar off; the hero's death opens the death window, an enemy's gives exp and drops its loot,
	// and the last enemy in the fight ends the game's Fighting state.
	public void OnActorDead(Actor i_actor)
	{
		arrFightActor.Remove(i_actor);
		if (selectedActor == i_actor)
		{
			SetSelectedActor(null);
		}
		HideBar(i_actor.GetObject());
		Actor major = GetCurControlActor();
		if (i_actor == major)
		{
			if (FightUIInterface.uiInterface != null)
			{
				FightUIInterface.HeroDeadOpenWindow();
			}
		}
		else if (major != null && major.attrCtrl.IsEnemy(i_actor))
		{
			AddExp(i_actor.attrCtrl.GetAttribute(AttributeType.Level) * s_nKillExpPerLevel, false, 0);
			Main.dropItemMgr.CreateDropBag(i_actor.GetID(), i_actor.moveCtrl.GetPosition());
			bool bFightOver = true;
			foreach (Actor actor in arrFightActor)
			{
				bFightOver &= !(actor.stateCtrl.IsInFight() && major.attrCtrl.IsEnemy(actor));
			}
			if (bFightOver && Main.stateMgr.getCurrState() == GameStateManager.GameState.Fighting)
			{
				Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
			}
		}
		Main.bUpdateUI = true;
		Main.bUpdateMiniMap = true;
	}

	public void OnActorRelive(Actor i_actor)
	{
		if (!i_actor.IsHide() && _CanFight(i_actor) && !arrFightActor.Contains(i_actor))
		{
			arrFightActor.Add(i_actor);
		}
		Main.bUpdateUI = true;
	}

	// A role model bundle finished loading: hang it on the actors that wait for it.
	void OnAssetLoadFinish(string i_strName, ABdataType i_eType)
	{
		if (i_eType != ABdataType.Character)
		{
			return;
		}
		foreach (Actor actor in arrActor)
		{
			if (actor.GetNPCInfo() != null && actor.GetNPCInfo().szModel == i_strName)
			{
				actor.LoadModel();
			}
		}
	}

	Actor _NewActor(Vector3 i_v3Pos, int i_nID, int i_nAngle, string i_strRefName)
	{
		if (Main.dataMgr.npcData.GetNPCInfo(i_nID) == null)
		{
			Debug.LogError("No NPC " + i_nID);
			return null;
		}
		Actor actor = new Actor(i_nID, i_v3Pos, i_nAngle, i_strRefName);
		if (htActorName.Contains(i_nID))
		{
			actor.attrCtrl.SetName((string)htActorName[i_nID]);
		}
		arrActor.Add(actor);
		if (_CanFight(actor))
		{
			arrFightActor.Add(actor);
		}
		Main.bUpdateMiniMap = true;
		return actor;
	}

	Actor _AddPartyMember(int i_nID, Vector3 i_v3Pos)
	{
		Actor actor = _NewActor(i_v3Pos, i_nID, 0, string.Empty);
		if (actor != null)
		{
			actor.KeepObject();
			arrParty.Add(actor);
			Main.bUpdateUI = true;
		}
		return actor;
	}

	Actor _GetPartyActor(int i_nID)
	{
		foreach (Actor actor in arrParty)
		{
			if (actor.GetID() == i_nID)
			{
				return actor;
			}
		}
		return null;
	}

	void _DisplayActor(Actor i_actor)
	{
		i_actor.Display();
		if (_CanFight(i_actor) && !i_actor.stateCtrl.IsDead() && !arrFightActor.Contains(i_actor))
		{
			arrFightActor.Add(i_actor);
		}
		Main.bUpdateMiniMap = true;
	}

	void _HideActor(Actor i_actor)
	{
		i_actor.Hide();
		arrFightActor.Remove(i_actor);
		if (selectedActor == i_actor)
		{
			SetSelectedActor(null);
		}
		Main.bUpdateMiniMap = true;
	}

	bool _CanFight(Actor i_actor)
	{
		return Main.dataMgr.fightNpcData.GetFightNPCInfo(i_actor.GetID()) != null;
	}

	bool _IsBoss(int i_nID)
	{
		foreach (FightTeamInfo info in Main.dataMgr.teamData.allTeamInfo)
		{
			if (info.nBossID == i_nID)
			{
				return true;
			}
		}
		return false;
	}

	ArrayList _GetTeamNPCIDs(int i_nTeamID)
	{
		ArrayList arr = new ArrayList();
		FightTeamInfo info = Main.dataMgr.teamData.GetTeamInfo(i_nTeamID);
		if (info == null)
		{
			return arr;
		}
		if (info.nBossID != 0)
		{
			arr.Add(info.nBossID);
		}
		foreach (TeamNPC teamNPC in info.allTeamNPCs)
		{
			if (!arr.Contains(teamNPC.nNPCID))
			{
				arr.Add(teamNPC.nNPCID);
			}
		}
		return arr;
	}

	Vector3 _GetPosNearMajor(float i_fDistance)
	{
		Actor major = GetMajor();
		if (major == null || major.moveCtrl.GetTransform() == null)
		{
			return Vector3.zero;
		}
		return major.moveCtrl.GetPosition() - major.moveCtrl.GetTransform().forward * i_fDistance;
	}
}
