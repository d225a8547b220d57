/*
 * Turns keyboard and mouse input into actions, and also handles clicks aimed at its actor. Update
 * returns early outside the Normal, Fighting and PopUI states. Otherwise it handles jump or
 * movement, skill hotkeys, mouse clicks, Tab target switching, R pickup, cursor hover and speed
 * switching, and it keeps an idle timer. A left click that hits an actor calls LeftClicked on that
 * actor's own InputController, so inside LeftClicked the field actor is the clicked target, while
 * GetCurControlActor gives the player's actor. CheckDistance and CheckAngle may first move or turn
 * the controlled actor and return false, which defers the click.
 */
using UnityEngine;
using System.Collections;

public class InputController
{
    Actor actor = null;
    /// <summary>
    /// Farthest distance at which a click on an NPC acts at once; beyond it, CheckDistance moves
    /// the controlled actor closer instead.
    /// </summary>
    public static float s_fClickDistance = 3f;
    /// <summary>
    /// Passed to GetMiddlePoint to pick the point the controlled actor walks to when a clicked
    /// target is too far.
    /// </summary>
    public static float s_fClickMoveToDistance = 2f;

    /// <summary>
    /// Idle limit in seconds: 10 * 60 = 600, compared against Time.time.
    /// </summary>
    private static int s_nNoInputTooLongTime = 10 * 60;

    //鼠标点击呈现的光效
    private GameObject effectObj = null;
    private static string s_strSelectedEffect_Player = "xuanzhongyoujun_E";
    private static string s_strSelectedEffect_Enemy = "xuanzhongdiren_E";
	private Transform	_mainCameraTF = null;
	/// <summary>
	/// The camera transform is cached on first use. A destroyed camera makes the cached reference
	/// compare equal to null, which triggers a new lookup.
	/// </summary>
	private Transform	mainCameraTF{
		get
		{
			if(_mainCameraTF == null)
			{
				_mainCameraTF = Main.cameraMgr.GetMainCamera().transform;
				return _mainCameraTF;
			}
			else
				return _mainCameraTF;
		}
	}
	
	/// <summary>
	/// Every handled input refreshes this; if 600 seconds pass without a refresh, Update triggers a
	/// StandMoreThan talk.
	/// </summary>
	private float fLastActiveTime = 0f; //上次有输入的时间。

    /// <summary>
    /// Set when the right button goes down and reset to 0 on release, so a release counts as a
    /// click only within 0.2 s of its press.
    /// </summary>
    private float fPreRightMouseDown = 0f; //上次右键按下的实际时间

    public InputController(Actor i_actor)
    {
        actor = i_actor;
    }

    #region 处理输入

    public void Update()
    {
        GameStateManager.GameState gameState = Main.stateMgr.getCurrState();
        // In any other game state, input is ignored and the idle timer keeps being refreshed, so
        // the idle talk cannot fire there.
        if (gameState != GameStateManager.GameState.Normal &&
            gameState != GameStateManager.GameState.Fighting &&
            gameState != GameStateManager.GameState.PopUI)
        {
            fLastActiveTime = Time.time;
            return;
        }
        #region 移动控制

        //先处理跳位移。
        if (actor.stateCtrl.CanJump() && Input.GetButtonDown("Jump"))
        {
            // A jump takes precedence, so movement keys are not read on the same frame.
            actor.moveCtrl.Jump();
            fLastActiveTime = Time.time;
        }//处理该角色状态是否可输入移动
        else if (actor.stateCtrl.CanInputMove())
        {
            // With no movement keys held, the input-driven move is stopped; the idle timer is
            // refreshed only when StopInputControl returns false.
            if (!KeyMoveInput())
            {
                //先关闭角色的Input标识
                if (!actor.moveCtrl.StopInputControl())
                {
                    fLastActiveTime = Time.time;
                }
            }
        }
        else if (!actor.stateCtrl.CanInputMove())
        {
            // While movement input is not allowed, the actor is not counted as idle.
            fLastActiveTime = Time.time;
        }
        #endregion

        #region 点击处理
        if (actor.stateCtrl.CanInput())
        {
            // A true result from shortcutCtrl.Update counts as activity.
            if (actor.shortcutCtrl.Update())//对角色自身的技能热键处理
            {
                fLastActiveTime = Time.time;
            }
            
            // Clicks over UI are ignored. Fire1 is checked first, so a right press on the same
            // frame as a left press is not seen.
            if (Input.GetButtonDown("Fire1") && !Main.uiMgr.getUIHitted())
            {
                //点击需要做射线碰撞检测
                MouseLeftButtonClick();
                fLastActiveTime = Time.time;
            } else
            if (Input.GetMouseButtonDown(1) && !Main.uiMgr.getUIHitted())
            {
                fPreRightMouseDown = Time.realtimeSinceStartup;
                fLastActiveTime = Time.time;
            }
            else
            {
                if (Input.GetMouseButtonUp(1) && !Main.uiMgr.getUIHitted())
                {
                    // A release counts as a right click only within 0.2 s of real time after the
                    // press: pressed at 5.00 and released at 5.15 triggers it, but released at
                    // 5.30 does not. realtimeSinceStartup is used, so time scale does not change
                    // this.
                    if (Time.realtimeSinceStartup < fPreRightMouseDown + 0.2f)
                    {
                        MouseRightButtonClick();
                    }
                    fPreRightMouseDown = 0f;
                    fLastActiveTime = Time.time;
                }
            }
        }
        #endregion
        //键盘
        if (actor.stateCtrl.CanSwitchSelectedActor() && Input.GetButtonDown("Tab"))
        {
            SwitchEnemy();
        }

        // Pickup is possible only while the actor is standing.
        if (actor.stateCtrl.GetState() == ActorState.StandBy || actor.stateCtrl.GetState() == ActorState.AlartStand)
        {
            if (Input.GetButtonDown("R"))
            {
                PickItem();
            }
        }

        // Runs every frame to keep the cursor and the hovered actor up to date.
        MouseEnterActor();

        if (Input.GetButtonDown("SwitchMoveStatus"))
        {
            // Input.ResetInputAxes zeroes the axes for this frame before the speed switch.
            Input.ResetInputAxes();
            actor.moveCtrl.SwitchSpeed();
        }
        // Fires at most once per 600 idle seconds, because the timer is reset right afterwards.
        if (Time.time > fLastActiveTime + s_nNoInputTooLongTime)
        {
            Main.actorMgr.Talk(actor, TalkAIType.StandMoreThan, 0, 0);
            fLastActiveTime = Time.time;
        }
    }
    #endregion

    #region 界面怪物选中呈现或取消
    public void Selected()
    {
        ArrayList tempArray = null;
        // Player-team and neutral actors get the friendly effect; all others get the enemy one.
        if (actor.attrCtrl.GetTeam() == TeamFlag.Player || actor.attrCtrl.IsNeutral())
        {
            tempArray = actor.aniCtrl.AddEffect(s_strSelectedEffect_Player, ParticleSite.Foot);
        }
        else
        {
            tempArray = actor.aniCtrl.AddEffect(s_strSelectedEffect_Enemy, ParticleSite.Foot);
        }

        // Only the first effect object is kept, and CancelSelected destroys only that one.
        if (tempArray != null && tempArray.Count > 0)
        {
            effectObj = (GameObject)tempArray[0];
        }
    }

    public void CancelSelected()
    {
        if (effectObj != null)
        {
            GameObject.Destroy(effectObj);
            effectObj = null;
        }
    }
    #endregion

    #region 鼠标左键点击
    public void LeftClicked()
    {
        // Called on the clicked actor's own controller; a dead target ignores clicks.
        if (actor.stateCtrl.IsDead())
        {
            return;
        }
        Actor selfActor = Main.actorMgr.GetCurControlActor();
        if (selfActor == null)
        {
            return;
        }

        // The target is selected before any distance or angle check, so a click selects it even
        // when the action is deferred.
        SelectActor();

        NPCType npcType = actor.GetNpcType();
        switch (npcType)
        {
            case NPCType.Fight:
                // A Fight NPC is attacked only when the controlled actor already faces it and
                // counts it as an enemy; no distance check is made here.
                if (!CheckAngle())
                {
                    return;
                }
                if (selfActor.attrCtrl.IsEnemy(actor))
                {
                    selfActor.fighter.UseSkill(Fighter.s_nNormalAttackID1, actor, false);
                }
                break;
            case NPCType.Shop:                				
			case NPCType.TieJiang:
			case NPCType.CaiFeng:
			case NPCType.ShouShi:
			case NPCType.YaoDian:
			case NPCType.ZaHuo:
                // Shop-type NPCs must be in range and faced; the shop then opens, and the task
                // trigger below is skipped.
                if (!CheckDistance())
                {
                    return;
                }
                if (!CheckAngle())
                {
                    return;
                }
				FightUIInterface.OpenShopWindow(actor.GetID());
                return;
            // Normal NPCs need the same checks and then fall through to the task trigger; other
            // NPC types reach it without any checks.
            case NPCType.Normal:
                if (!CheckDistance())
                {
                    return;
                }
                if (!CheckAngle())
                {
                    return;
                }

                break;
        }

        //最后查询是否有任务触发器
        ActorTriggerTask taskTrigger = actor.GetObject().GetComponent<ActorTriggerTask>();
        if (taskTrigger != null)
        {
            // CheckDistance(false) returns false when out of range without moving the controlled
            // actor.
            if (!CheckDistance(false))
            {
                return;
            }
            taskTrigger.TriggerTask();
        }
    }

    //当鼠标放到可点击actor上时 actor对象的hpBar显示
    bool MouseEnterActor()
    {
        Camera camera = Main.cameraMgr.GetMainCamera();
        if (camera == null)
        {
            return false;
        }

        RaycastHit hit;
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);

        // Only objects on the click layer count; a miss resets the cursor and clears the hovered
        // actor.
        if (!Physics.Raycast(ray, out hit, Mathf.Infinity, ActorManager.s_ClickLayerMask.value))
        {
            Main.MouseSet.ChangeMousesor(MouseType.Default);
            Main.actorMgr.SetMouseEnterActor(null);
            return false;
        }
        else
        {
            // Components are tried in this order: actor, dropped item, treasure box, then
            // WXCMouseEvent. The first one found decides the result.
            ActorComponent ac = hit.transform.GetComponent<ActorComponent>();
            if (ac != null && ac.GetActor() != null)
            {
                // For an actor, the cursor is not changed here.
                ac.GetActor().MouseEnter();
                Main.actorMgr.SetMouseEnterActor(ac.GetActor());
                return true;
            }
            DropItem dropItem = hit.transform.GetComponent<DropItem>();
            if (dropItem != null)
            {
                Main.MouseSet.ChangeMousesor(MouseType.TuoDong);
                Main.actorMgr.SetMouseEnterActor(null);
                return true;
            }
			
			HandleTreasureBox handleTreasureBox = hit.transform.GetComponent<HandleTreasureBox>();
			if(handleTreasureBox != null)
			{
			    handleTreasureBox.mouseEnter();
			    Main.actorMgr.SetMouseEnterActor(null);
			    return true;
			}
				
			WXCMouseEvent wxc = hit.transform.GetComponent<WXCMouseEvent>();
			if(wxc != null)
			{
				Main.MouseSet.ChangeMousesor(MouseType.XuanZhuan);
                Main.actorMgr.SetMouseEnterActor(null);
                return true;
			}
			
			
        }
        // Reached when the hit object has none of these components.
        Main.MouseSet.ChangeMousesor(MouseType.Default);
        Main.actorMgr.SetMouseEnterActor(null);
        return false;
    }

    //鼠标左键点击处理
    bool MouseLeftButtonClick()
    {
        Camera camera = Main.cameraMgr.GetMainCamera();
        if (camera == null)
        {
            return false;
        }
        
        RaycastHit hit;
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);

        //地面点击  执行玩家当前角色做 一次普通攻击
        if (!Physics.Raycast(ray, out hit, Mathf.Infinity, ActorManager.s_ClickLayerMask.value))
        {
            // A click that hits nothing on the click layer makes the controlled actor use the
            // normal attack with no target.
            Main.actorMgr.GetCurControlActor().fighter.UseSkill(Fighter.s_nNormalAttackID1, null, false);

            return false;
        }
        else
        {
            //点击到可操作对象
            ActorComponent ac = hit.transform.GetComponent<ActorComponent>();
            if (ac != null)
            {
                if (ac.GetActor() != null && ac.GetActor().GetObject() != null)
                {
                    // Dispatches to the clicked actor's own InputController, where LeftClicked
                    // treats that actor as the target.
                    ac.GetActor().inputCtrl.LeftClicked();
                }
            }
            else
            {
                //点击到掉落的物品
                DropItem dropItem = hit.transform.GetComponent<DropItem>();
                if (dropItem != null)
                {
                    dropItem.LeftClicked();
                    return true;
                }
                //点击到宝箱
                HandleTreasureBox handleTreasureBox = hit.transform.GetComponent<HandleTreasureBox>();
                if (handleTreasureBox != null)
                {
                    handleTreasureBox.mouseDown();
                    return true;
                }
                WXCMouseEvent wxc = hit.transform.GetComponent<WXCMouseEvent>();
                if(wxc != null)
                {
                    wxc.LeftClicked();
                    return true;
                }
                
            }
        }
        return true;
    }
    #endregion

    #region 鼠标右键点击
    //右键处理
    bool MouseRightButtonClick()
    {
        Camera camera = Main.cameraMgr.GetMainCamera();
        if (camera == null)
        {
            return false;
        }
        RaycastHit hit;
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);

        // Only a hit on the terrain layer triggers the right-click skill.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, ActorManager.s_TerrainLayerMask.value))
        {
            actor.shortcutCtrl.RightClickUseSkill();
            return true;
        }
        return false;
    }
    #endregion

    #region Tab键切换敌人
    bool SwitchEnemy()
    {
        // The reference direction points toward the current selection, or along the actor's facing
        // when nothing is selected; y is zeroed so only the ground-plane angle matters.
        Vector3 srcVector = Vector3.zero;
        Actor actor_t = Main.actorMgr.GetCurSelectedActor();
        if (actor_t != null)
        {
            srcVector = actor_t.moveCtrl.GetPosition() - actor.moveCtrl.GetPosition();
        }
        else
        {
            srcVector = actor.moveCtrl.GetTransform().forward;
        }
        srcVector.y = 0f;
        // 361 is larger than any angle GetClosewiseAngle can return (0 to 360), so the first
        // candidate always replaces it.
        float fAngle = 361f;
        Actor tempTarget = null;
        Vector3 destVector = Vector3.zero;
        float fTempAngle = 0f;
        // First pass: enemies that are in a fight, within s_fDisplayNameDistance and not already
        // selected. The one with the smallest clockwise angle from the reference direction wins,
        // so the next target is found by turning from the current one.
        foreach (Actor fighter in Main.actorMgr.arrFightActor)
        {
            if (fighter.attrCtrl.IsAbsoluteNeutral() || fighter.attrCtrl.GetTeam() == actor.attrCtrl.GetTeam())
            {
                continue;
            }
            if (!fighter.stateCtrl.IsInFight())
            {
                continue;
            }
            if (actor.moveCtrl.GetDistance(fighter) > Actor.s_fDisplayNameDistance)
            {
                continue;
            }
            if (fighter == actor_t)
            {
                continue;
            }
            destVector = fighter.moveCtrl.GetPosition() - actor.moveCtrl.GetPosition();
            destVector.y = 0f;
            fTempAngle = GetClosewiseAngle(srcVector, destVector);
            if (fTempAngle < fAngle)
            {
                fAngle = fTempAngle;
                tempTarget = fighter;
            }
        }
        if (tempTarget != null)
        {
            Main.actorMgr.SetSelectedActor(tempTarget);
            return true;
        }

        else
        {
            // Fallback pass when the first pass finds nobody: the in-fight test is dropped and the
            // range becomes a fixed 10 units.
            foreach (Actor fighter in Main.actorMgr.arrFightActor)
            {
                if (fighter.attrCtrl.IsAbsoluteNeutral() || fighter.attrCtrl.GetTeam() == actor.attrCtrl.GetTeam())
                {
                    continue;
                }
                if (actor.moveCtrl.GetDistance(fighter) > 10f)
                {
                    continue;
                }
                if (fighter == actor_t)
                {
                    continue;
                }
                destVector = fighter.moveCtrl.GetPosition() - actor.moveCtrl.GetPosition();
                destVector.y = 0f;
                fTempAngle = GetClosewiseAngle(srcVector, destVector);
                if (fTempAngle < fAngle)
                {
                    fAngle = fTempAngle;
                    tempTarget = fighter;
                }
            }
            if (tempTarget != null)
            {
                Main.actorMgr.SetSelectedActor(tempTarget);
                return true;
            }
        }
        return false;
    }
    #endregion

    #region R 键拾取物品
    bool PickItem()
    {
        if (actor.moveCtrl.GetTransform() == null)
        {
            return false;
        }
        // Probes a sphere of radius 0.5 centred one unit in front of the actor, for example at
        // (0,0,1) for an actor at the origin facing +z.
        Vector3 tempPosition = actor.moveCtrl.GetPosition() + actor.moveCtrl.GetTransform().forward.normalized;
        Collider[] arrCollider_t = Physics.OverlapSphere(tempPosition, 0.5f, ActorManager.s_ItemLayerMask.value);
        if (arrCollider_t != null && arrCollider_t.Length > 0)
        {
            // The first collider with a DropItem or treasure box is handled, and the rest are
            // ignored.
            foreach (Collider c in arrCollider_t)
            {
                DropItem dropItem = c.transform.GetComponent<DropItem>();
                if (dropItem != null)
                {
                    dropItem.LeftClicked();
                    return true;
                }
                HandleTreasureBox handleTreasureBox = c.transform.GetComponent<HandleTreasureBox>();
                if (handleTreasureBox != null)
                {
                    handleTreasureBox.mouseDown();
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region 处理计算角度
    private float GetClosewiseAngle(Vector3 i_v3Src, Vector3 i_v3Dest)
    {
        // clockWise is i_v3Src turned by -90 degrees through MoveAI.VectorRotate. Vector3.Angle
        // only gives 0 to 180, so when the target lies more than 90 degrees from clockWise the
        // angle becomes 360 minus it. For example, a target 90 degrees from the source on the far
        // side gives 270.
        Vector3 clockWise = MoveAI.VectorRotate(i_v3Src, -90 * Mathf.Deg2Rad);
        float angle = Vector3.Angle(i_v3Src, i_v3Dest);
        if (Vector3.Angle(clockWise, i_v3Dest) > 90)
        {
            angle = 360 - angle;
        }
        return angle;
    }


    private void SelectActor()
    {
        // An actor for which IsBeControlled is true is never made the selection here.
        if (actor.IsBeControlled())
        {
            return;
        }

        Actor actor_t = Main.actorMgr.GetCurSelectedActor();
        if (actor_t != actor)
        {
            // Only a change of selection sets Main.bUpdateUI.
            Main.actorMgr.SetSelectedActor(actor);
            Main.bUpdateUI = true;
        }
    }

    bool CheckDistance(bool i_bMove = true)
    {
        Actor actor_t = Main.actorMgr.GetCurControlActor();
        if (actor_t != null)
        {
            float f = actor_t.moveCtrl.GetDistance(actor);
            // Beyond s_fClickDistance (3) the check fails. With i_bMove, the controlled actor
            // walks to a point from GetMiddlePoint, and the target is passed to
            // SetLeftClickTargetAfterMoveTo.
            if (f > s_fClickDistance)
            {
                if (i_bMove)
                {
                    Vector3 v3 = actor_t.ai.moveAI.GetMiddlePoint(actor.moveCtrl.GetPosition(), actor_t.moveCtrl.GetPosition(), s_fClickMoveToDistance);
                    // A zero vector from GetMiddlePoint falls back to walking to the target's own
                    // position.
                    if (v3 == Vector3.zero)
                    {
                        v3 = actor.moveCtrl.GetPosition();
                    }
                    actor_t.moveCtrl.MoveTo(v3);
                    actor_t.moveCtrl.SetLeftClickTargetAfterMoveTo(actor);
                }
                return false;
            }
            return true;
        }
        return false;
    }

    bool CheckAngle()
    {
        Actor actor_t = Main.actorMgr.GetCurControlActor();
        // Fails when there is no controlled actor or the target is the controlled actor itself.
        if (actor != actor_t && actor_t != null)
        {
            float f = actor_t.moveCtrl.GetActorAngle(actor, true);
            // When more than 15 degrees off, the controlled actor turns on the ground plane toward
            // the target, the target is passed to SetLeftClickActorAfterRotate, and the check
            // fails for now.
            if (f > 15f)
            {
                Vector3 v3 = actor.moveCtrl.GetPosition() - actor_t.moveCtrl.GetPosition();
                v3.y = 0f;
                actor_t.moveCtrl.LookRotate(v3, true);
                actor_t.moveCtrl.SetLeftClickActorAfterRotate(actor);
                return false;
            }
            return true;
        }
        return false;
    }
    #endregion

    #region 键盘输入处理(按键按下，延时释放)

    bool KeyMoveInput()
    {
        float f_v = Input.GetAxis("Vertical");
        float f_h = Input.GetAxis("Horizontal");
        // No axis input means no movement this frame.
        if (Mathf.Abs(f_v) < float.Epsilon && Mathf.Abs(f_h) < float.Epsilon)
        {
            return false;
        }
        Vector3 v3_forward = mainCameraTF.forward;
        v3_forward.y = 0;
        v3_forward = v3_forward.normalized;

        // Ground-plane right of the camera: forward (0,0,1) gives right (1,0,0), so Horizontal
        // strafes relative to the camera rather than the actor.
        Vector3 v3_right = new Vector3(v3_forward.z, 0, -v3_forward.x);
        // Diagonal input is not normalized; both axes at 1 give a vector of length about 1.41.
        Vector3 v3_move = f_h * v3_right + f_v * v3_forward;
        actor.moveCtrl.InputControl(v3_move);
        return true;
    }

    bool MouseMoveInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (Main.uiMgr.getUIHitted())
            {
                return false;
            }

            Ray ray = Main.cameraMgr.GetMainCamera().ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                actor.moveCtrl.MoveTo(hit.point);
                return true;
            }
        }
        return false;
    }
    #endregion
}
