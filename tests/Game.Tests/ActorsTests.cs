/*
 * Boots a fresh game into the first level before each test, then drives actors through the actor
 * manager and their controllers, with input staged on the host where a test needs it. Tests then
 * assert on the positions, states, attributes and lookups that result. Each test starts with the
 * hero as the controlled actor and the game state set to UI. Numbers such as 500 HP, 40 attack and
 * 10 exp are the values the shipped tables are expected to give.
 */
using System.Collections;
using UnityEngine;
using Xunit;

// Actors: party and NPCs made from the shipped tables, moving, clicks, damage, buffs, death, teams.
public class ActorsTests : HostTest
{
	Actor hero;
	/// <summary>
	/// Errors already logged while booting; tests compare later error counts with this baseline
	/// rather than with zero.
	/// </summary>
	int bootErrors;

	// A new game as the player starts it: the menu, then behind the licence gate into the first scene.
	public ActorsTests()
	{
		BootToMenu();
		GameObject.Find("EnterGameButtonPanel").GetComponent<MainMenu>().EnterStartGame();
		// Gives up after 600 frames, which is 20 game seconds at the default 1/30 s step, if the
		// level has not loaded by then; the test then goes on with whatever scene is current.
		for (int i = 0; i < 600 && Application.loadedLevelName != "TianRenJiaoZongTan"; i++)
			UnityHost.RunFrame();
		Run(1f);
		hero = Main.actorMgr.GetMajor();
		// InputController waits while a window is open
		Main.stateMgr.setCurrState(GameStateManager.GameState.UI);
		bootErrors = UnityHost.Errors.Count;
	}

	/// <summary>
	/// Places a new actor on the z axis in front of the origin and names it "npc" plus the id, so
	/// Spawn(20100, 5f) is named "npc20100", the name that the hide-and-show test later looks up.
	/// </summary>
	Actor Spawn(int id, float z)
	{
		return Main.actorMgr.CreateActor(new Vector3(0f, 0f, z), id, 0, 0, "npc" + id);
	}

	[Fact]
	public void NewGameMakesTheHeroWithObjectStatusAndControllers()
	{
		Assert.Equal(10100, hero.GetID());
		Assert.Same(hero, Main.actorMgr.GetCurControlActor());
		GameObject obj = hero.GetObject();
		Assert.Equal(10100, obj.GetComponent<ActorComponent>().ID);
		Assert.Same(hero, obj.GetComponent<ActorComponent>().GetActor());
		Assert.NotNull(obj.GetComponent<CharacterController>());
		Assert.Same(obj.transform, hero.moveCtrl.GetTransform());
		RoleStatus status = Main.actorMgr.GetMajorStatus();
		Assert.Same(status, Main.actorMgr.GetMajorMinorStatus(10100));
		Assert.Equal(500, status.nHP);
		Assert.Equal(500, status.nMaxHP);
		Assert.Equal("NanGongLi", status.szName);
		Assert.Same(obj, status.obj);
		// 30 from the table plus 10 from the default sword's buff, filled before HP
		Assert.Equal(40, ((Attribute)status.htAttr[AttributeType.WuLiGongJi]).GetBaseValue() + ((Attribute)status.htAttr[AttributeType.WuLiGongJi]).GetExtraValue());
		Assert.Equal(TeamFlag.Player, hero.attrCtrl.GetTeam());
		Assert.Equal(ActorState.StandBy, hero.stateCtrl.GetState());
		Assert.Single(Main.actorMgr.GetEquip(10100));
		// After entering the scene the party list holds the hero alone, because no companion has
		// been displayed yet.
		Main.actorMgr.EnterScene();
		Assert.Single(Main.actorMgr.GetMajorMinorActors());
	}

	[Fact]
	public void CreatedEnemiesCountAtOnceAndSidesDecideHostility()
	{
		Actor enemy = Spawn(30100, 20f);
		Actor shop = Spawn(40100, 30f);
		// The enemy counts towards team 101 as soon as it is created, with no frame run in
		// between.
		Assert.False(Main.actorMgr.IsTeamDead(101));
		Assert.True(Main.actorMgr.arrFightActor.Contains(enemy));
		Assert.True(hero.attrCtrl.IsEnemy(enemy) && enemy.attrCtrl.IsEnemy(hero));
		Assert.False(hero.attrCtrl.IsEnemy(shop));
		Assert.True(shop.attrCtrl.IsNeutral() && shop.attrCtrl.IsNPC() && !hero.attrCtrl.IsNPC());
		enemy.attrCtrl.SetTeam(TeamFlag.Player);
		Assert.False(hero.attrCtrl.IsEnemy(enemy));
		// An id with no table row gives null instead of an actor.
		Assert.Null(Main.actorMgr.CreateActor(Vector3.zero, 99999, 0, 0, ""));
	}

	[Fact]
	public void HeroRunsWalksAndStopsByInput()
	{
		hero.moveCtrl.InputControl(new Vector3(0f, 0f, 3f));
		Run(1f);
		// The 4.8 to 5.2 window after one second of input expects about 5 units a second from the
		// run speed, not the 3 carried by the input vector.
		Assert.InRange(hero.moveCtrl.GetPosition().z, 4.8f, 5.2f);
		Assert.Equal(ActorState.Move, hero.stateCtrl.GetState());
		hero.moveCtrl.SwitchSpeed();
		Run(1f);
		// After SwitchSpeed the next second adds only about 2 units (5 to 7), so walking is
		// expected to cover about 2 units a second.
		Assert.InRange(hero.moveCtrl.GetPosition().z, 6.8f, 7.2f);
		Assert.True(hero.moveCtrl.StopInputControl());
		Run(0.1f);
		Assert.Equal(ActorState.StandBy, hero.stateCtrl.GetState());
		hero.moveCtrl.Jump();
		Assert.True(hero.moveCtrl.IsJumping());
		Run(0.3f);
		Assert.True(hero.moveCtrl.GetPosition().y > 0.5f);
		Run(1f);
		Assert.False(hero.moveCtrl.IsJumping());
		// By now the jump has ended and the hero is back on the ground, at y = 0 to three
		// decimals.
		Assert.Equal(0f, hero.moveCtrl.GetPosition().y, 3);
	}

	[Fact]
	public void JumpAndWalkKeysGoThroughInputController()
	{
		// Leaves the UI state so that InputController reads the staged buttons.
		Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
		UnityHost.SetButton("Jump", true);
		Run(0.1f);
		Assert.True(hero.moveCtrl.IsJumping());
		UnityHost.SetButton("Jump", false);
		UnityHost.SetButton("SwitchMoveStatus", true);
		// The button is held for a single frame and then released, so one press switches the move
		// type, as the Walk assertion below expects.
		UnityHost.RunFrame();
		UnityHost.SetButton("SwitchMoveStatus", false);
		Run(2f);
		Assert.False(hero.moveCtrl.IsJumping());
		Assert.Equal(ActorMoveType.Walk, hero.moveCtrl.GetMoveType());
		// Once the hero is dead the Jump button must have no effect, and no new error may be
		// logged.
		hero.Dead();
		UnityHost.SetButton("Jump", true);
		Run(0.1f);
		Assert.False(hero.moveCtrl.IsJumping());
		Assert.Equal(bootErrors, UnityHost.Errors.Count);
	}

	[Fact]
	public void ClickOnFarNpcWalksThereAndFacesIt()
	{
		Actor npc = Spawn(20100, 10f);
		// Turns the hero to face away from the NPC, which stands at +z, so the final angle check
		// shows that the walk itself turned the hero round.
		hero.moveCtrl.SetAngle(new Vector3(0f, 180f, 0f));
		npc.inputCtrl.LeftClicked();
		Assert.Same(npc, Main.actorMgr.GetCurSelectedActor());
		Assert.False(hero.moveCtrl.IsOnTarget());
		Run(3f);
		Assert.True(hero.moveCtrl.IsOnTarget());
		Assert.InRange(hero.moveCtrl.GetDistance(npc), 1.5f, 3f);
		Assert.True(hero.moveCtrl.GetActorAngle(npc, true) < 15f);
	}

	[Fact]
	public void TaskMovesAndTurnsAnActor()
	{
		Actor npc = Spawn(20700, 5f);
		// The target lies 4 units to the side; at the walk speed seen above the NPC is expected to
		// be short of it after 1 s and to arrive within 2.5 s in all.
		npc.moveCtrl.MoveTo(new Vector3(4f, 0f, 5f), ActorMoveType.Walk);
		Run(1f);
		Assert.False(npc.moveCtrl.IsOnTarget());
		Run(1.5f);
		Assert.True(npc.moveCtrl.IsOnTarget());
		Assert.Equal(4f, npc.moveCtrl.GetPosition().x, 3);
		npc.moveCtrl.Rotate(new Vector3(0f, 90f, 0f));
		Assert.True(npc.moveCtrl.IsRotating());
		Run(0.5f);
		Assert.False(npc.moveCtrl.IsRotating());
		Assert.Equal(90f, npc.moveCtrl.GetTransform().eulerAngles.y, 1);
		npc.aniCtrl.Play("zibao");
		// Asking for a clip name the NPC has no clip for must return 0 and leave "zibao" playing,
		// as the next line checks.
		Assert.Equal(0f, npc.aniCtrl.Play("none"));
		Assert.True(npc.GetObject().animation.IsPlaying("zibao"));
		npc.aniCtrl.Stand();
		Assert.True(npc.GetObject().animation.IsPlaying(AnimationInfo.daiji));
	}

	[Fact]
	public void HpStaysInBoundsAndDeathAtZeroUntilRelive()
	{
		// Starts from 500: 500 - 100 = 400, then +1000 is capped at the maximum of 500.
		hero.attrCtrl.ChangeAttribute(AttributeType.HP, -100, true);
		Assert.Equal(400, hero.attrCtrl.GetAttribute(AttributeType.HP));
		hero.attrCtrl.ChangeAttribute(AttributeType.HP, 1000, true);
		Assert.Equal(500, hero.attrCtrl.GetAttribute(AttributeType.HP));
		// Relive reports false while the hero is alive.
		Assert.False(hero.deathCtrl.ReliveWithFullHP());
		// -5000 stops at 0 rather than going negative, and reaching 0 means death.
		hero.attrCtrl.ChangeAttribute(AttributeType.HP, -5000, true);
		Assert.Equal(0, hero.attrCtrl.GetAttribute(AttributeType.HP));
		Assert.True(hero.stateCtrl.IsDead() && Main.actorMgr.IsMajorDead());
		Assert.False(hero.stateCtrl.CanInputMove());
		// Healing a dead hero leaves HP at 0; only ReliveWithFullHP brings it back to 500.
		hero.attrCtrl.ChangeAttribute(AttributeType.HP, 100, true);
		Assert.Equal(0, hero.attrCtrl.GetAttribute(AttributeType.HP));
		Assert.True(hero.deathCtrl.ReliveWithFullHP());
		Assert.Equal(500, hero.attrCtrl.GetAttribute(AttributeType.HP));
		Assert.False(Main.actorMgr.IsMajorDead());
	}

	[Fact]
	public void KilledEnemyLeavesTheFightAndGivesExp()
	{
		Actor enemy = Spawn(30100, 20f);
		Main.actorMgr.SetSelectedActor(enemy);
		// The enemy is selected first so that its death can be shown to clear the selection; the
		// kill should also give the hero 10 exp.
		enemy.Dead();
		Assert.True(Main.actorMgr.IsActorDead(30100) && Main.actorMgr.IsTeamDead(101));
		Assert.False(Main.actorMgr.arrFightActor.Contains(enemy));
		Assert.Null(Main.actorMgr.GetCurSelectedActor());
		Assert.Equal(10, Main.actorMgr.GetMajorStatus().nExp);
	}

	[Fact]
	public void InvincibleCheatStopsTrapsUntilNormal()
	{
		// With Test_WuDi active, Dead leaves the hero alive, and Test_ToNormal later restores
		// attack to the 40 the hero started with.
		Main.actorMgr.Test_WuDi();
		hero.Dead();
		Assert.False(hero.stateCtrl.IsDead());
		Main.actorMgr.Test_MiaoGuai();
		Assert.True(hero.attrCtrl.GetAttribute(AttributeType.WuLiGongJi) > 99999);
		Main.actorMgr.Test_ToNormal();
		Assert.Equal(40, hero.attrCtrl.GetAttribute(AttributeType.WuLiGongJi));
		hero.Dead();
		Assert.True(hero.stateCtrl.IsDead());
	}

	[Fact]
	public void TrapsHurtOnlyTheControlledHero()
	{
		Actor npc = Spawn(20100, 5f);
		// Builds a trap object carrying buff 201 and sends it the collision message, first with
		// the NPC and then with the hero; only the hero may receive the buff.
		HandleFireAndIceHurt fire = new GameObject("fire").AddComponent<HandleFireAndIceHurt>();
		fire.BuffID = 201;
		fire.gameObject.SendMessage("OnParticleCollision", npc.GetObject(), SendMessageOptions.DontRequireReceiver);
		fire.gameObject.SendMessage("OnParticleCollision", hero.GetObject(), SendMessageOptions.DontRequireReceiver);
		Assert.True(HasBuff(hero, 201) && !HasBuff(npc, 201));
		GameObject axe = new GameObject("axe");
		// The same pattern with an axe trigger: touching the NPC must not kill it, while touching
		// the hero kills the hero.
		axe.AddComponent<HandleAxeHurt>().gameObject.SendMessage("OnTriggerEnter", npc.GetObject().GetComponent<CharacterController>(), SendMessageOptions.DontRequireReceiver);
		Assert.False(npc.stateCtrl.IsDead());
		axe.SendMessage("OnTriggerEnter", hero.GetObject().GetComponent<CharacterController>(), SendMessageOptions.DontRequireReceiver);
		Assert.True(hero.stateCtrl.IsDead());
	}

	[Fact]
	public void TabPicksTheNextEnemyClockwise()
	{
		// Two enemies stand 10 units ahead, at x = +3 and x = -3; the first Tab is expected to
		// pick the one at +3.
		Actor right = Main.actorMgr.CreateActor(new Vector3(3f, 0f, 10f), 30100, 1, 0, "");
		Actor left = Main.actorMgr.CreateActor(new Vector3(-3f, 0f, 10f), 30100, 1, 0, "");
		Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
		UnityHost.SetButton("Tab", true);
		UnityHost.RunFrame();
		Assert.Same(right, Main.actorMgr.GetCurSelectedActor());
		// Releasing Tab for one frame makes the next press a new one, which moves the selection on
		// to the second enemy.
		UnityHost.SetButton("Tab", false);
		UnityHost.RunFrame();
		UnityHost.SetButton("Tab", true);
		UnityHost.RunFrame();
		Assert.Same(left, Main.actorMgr.GetCurSelectedActor());
		Assert.True(Main.actorMgr.GetBossStatus().Contains(left.GetRoleStatus()));
	}

	[Fact]
	public void TimedBuffHurtsEachSecondThenEnds()
	{
		hero.buffCtrl.AddBuff(201, hero, 100, true);
		hero.buffCtrl.AddBuff(102, hero, 100, true);
		// With both buffs active the defence is 15; after buff 102 is removed it is 10, so buff
		// 102 is expected to add 5.
		Assert.Equal(15, hero.attrCtrl.GetAttribute(AttributeType.WuLiFangYu));
		Run(4f);
		Assert.False(HasBuff(hero, 201));
		// Over the 4 seconds buff 201 expires and costs 30 HP in total (500 to 470), while buff
		// 102 is still present.
		Assert.Equal(470, hero.attrCtrl.GetAttribute(AttributeType.HP));
		Assert.True(HasBuff(hero, 102));
		hero.buffCtrl.RemoveBuff(102, true);
		Assert.Equal(10, hero.attrCtrl.GetAttribute(AttributeType.WuLiFangYu));
		// A buff added with a duration of 0 is not kept.
		hero.buffCtrl.AddBuff(201, hero, 0, true);
		Assert.False(HasBuff(hero, 201));
	}

	[Fact]
	public void HiddenActorsStayForTasksAndShowAgain()
	{
		Actor npc = Spawn(20100, 5f);
		// Hiding removes the NPC from the plain id lookup and deactivates its object, but the task
		// lookup still finds it.
		Main.actorMgr.HideActor(20100);
		Assert.Empty(Main.actorMgr.GetActorsFromID(20100));
		Assert.Single(Main.actorMgr.GetTaskActorsFromID(20100));
		Assert.False(npc.GetObject().activeSelf);
		// Showing by name uses the "npc20100" name that Spawn gave the NPC; it reactivates the
		// object, but the plain id lookup finds the NPC again only after DisplayActor.
		Main.actorMgr.DisplayActorsByNameList(new ArrayList { "npc20100" });
		Assert.True(npc.GetObject().activeSelf);
		Main.actorMgr.DisplayActor(20100);
		Assert.Single(Main.actorMgr.GetActorsFromID(20100));
		Main.actorMgr.SetActorName(20100, "Thief");
		Assert.Equal("Thief", npc.attrCtrl.GetName());
	}

	[Fact]
	public void CompanionJoinsThePartyAndFollows()
	{
		Main.actorMgr.DisplayActor(10200);
		ArrayList minors = Main.actorMgr.GetMinorStatus();
		Assert.Single(minors);
		// Index 0 of the party list is the hero, so index 1 is the companion that was just
		// displayed.
		Actor mate = Main.actorMgr.GetMajorMinorActors()[1] as Actor;
		hero.moveCtrl.SetPosition(new Vector3(10f, 0f, 0f));
		// The hero is moved 10 units away; within 4 seconds the companion should close to the
		// follow distance, with 0.1 of slack.
		Run(4f);
		Assert.True(mate.moveCtrl.GetDistance(hero) <= ActorAI.s_fFollowDistance + 0.1f);
		Main.actorMgr.SwitchScene();
		// The companion is still in the party after a scene switch.
		Assert.Equal(2, Main.actorMgr.GetMajorMinorActors().Count);
	}

	[Fact]
	public void TeamShowsUpFightsAndDies()
	{
		// This 30100 stands outside team 300, at z = -30, and stays alive; that keeps team 101
		// alive at the end of the test.
		Actor other = Spawn(30100, -30f);
		Main.actorMgr.DisplayTeam(300);
		// Displaying the team twice must not duplicate it: one boss, and three 30100 actors in
		// all, which is the two team members plus the one spawned above.
		Main.actorMgr.DisplayTeam(300);
		Assert.Single(Main.actorMgr.GetActorsFromID(30200));
		Assert.Equal(3, Main.actorMgr.GetActorsFromID(30100).Count);
		Assert.False(Main.actorMgr.IsTeamDead(300));
		Run(2f);
		Actor boss = (Actor)Main.actorMgr.GetActorsFromID(30200)[0];
		Assert.True(boss.stateCtrl.IsInFight() && hero.stateCtrl.IsInFight());
		Assert.Equal(ActorState.AlartStand, hero.stateCtrl.GetState());
		Assert.True(boss.moveCtrl.GetDistance(hero) < 3f);
		Assert.Single(Main.actorMgr.GetBossStatus());
		Main.actorMgr.HideTeam(300);
		Assert.Single(Main.actorMgr.GetActorsFromID(30100));
		Main.actorMgr.DisplayTeam(300);
		foreach (Actor a in Main.actorMgr.GetActorsFromID(30100)) if (a != other) a.Dead();
		Assert.False(Main.actorMgr.IsTeamDead(300));
		// Halving the boss's HP should give a ratio close to 0.5.
		boss.attrCtrl.SetHP(boss.attrCtrl.GetMaxHP() / 2);
		Assert.InRange(Main.actorMgr.GetActorHPRatio(30200), 0.49f, 0.51f);
		// The team counts as dead only once the boss dies, even though its other members are
		// already dead.
		boss.Dead();
		Assert.True(Main.actorMgr.IsTeamDead(300));
		Assert.False(Main.actorMgr.IsTeamDead(101));
		Main.actorMgr.SwitchScene();
		// After a scene switch the dead boss is no longer found, even by the task lookup.
		Assert.Empty(Main.actorMgr.GetTaskActorsFromID(30200));
	}

	[Fact]
	public void HoveredAndFightingActorsShowBarsWithOneStatus()
	{
		// the level's merchant
		Actor npc = (Actor)Main.actorMgr.GetActorsFromID(40100)[0];
		Actor far = Spawn(20100, 40f);
		ArrayList list = Main.actorMgr.GetAllDisplayHPNameActors();
		RoleStatus status = npc.GetRoleStatus();
		Assert.True(list.Contains(status));
		Assert.False(list.Contains(far.GetRoleStatus()));
		// The nearby merchant shows its name but not its HP bar until the mouse is over it; the
		// NPC at z = 40 is not in the list at all.
		Assert.True(status.bDisplayName && !status.bDisplayHP);
		Main.actorMgr.SetMouseEnterActor(npc);
		Main.actorMgr.GetAllDisplayHPNameActors();
		Assert.True(status.bDisplayHP);
		// The status shown in the bar list is the same object as the one in the full status list,
		// at index 1 after the hero's.
		Assert.Same(status, Main.actorMgr.GetAllActorStatus()[1]);
		// 50 percent of the 500 maximum gives 250 HP.
		Main.actorMgr.SetMajorHPPercent(50);
		Assert.Equal(250, Main.actorMgr.GetMajorStatus().nHP);
	}

	[Fact]
	public void FavorabilityAddsUpAndIgnoresNone()
	{
		// 5 - 2 = 3 for YeLvQing, while the change to None is ignored and None stays at 0.
		Main.actorMgr.ChangeFavorability(FavorabilityType.YeLvQing, 5);
		Main.actorMgr.ChangeFavorability(FavorabilityType.YeLvQing, -2);
		Main.actorMgr.ChangeFavorability(FavorabilityType.None, 9);
		Assert.Equal(3, Main.actorMgr.GetFavorability(FavorabilityType.YeLvQing));
		Assert.Equal(0, Main.actorMgr.GetFavorability(FavorabilityType.None));
		Main.actorMgr.Test_SetFavorability(FavorabilityType.LangDangZhi, 50);
		// Casting 8 must reach the same entry as LangDangZhi; Init then sets it back to 0.
		Assert.Equal(50, Main.actorMgr.GetFavorability((FavorabilityType)8));
		Main.actorMgr.Init();
		Assert.Equal(0, Main.actorMgr.GetFavorability(FavorabilityType.LangDangZhi));
	}

	[Fact]
	public void MiddlePointAndClockwiseTurn()
	{
		MoveAI ai = hero.ai.moveAI;
		// The point is expected 2 units short of the target along the line from the origin, so z =
		// 10 - 2 = 8.
		Vector3 p = ai.GetMiddlePoint(new Vector3(0f, 0f, 10f), Vector3.zero, 2f);
		Assert.Equal(8f, p.z, 3);
		Assert.Equal(Vector3.zero, ai.GetMiddlePoint(new Vector3(0f, 5f, 10f), Vector3.zero, 2f));
		// Rotating forward (0, 0, 1) by -90 degrees is expected to give (1, 0, 0), the right
		// vector in this left-handed, y-up frame.
		Vector3 right = MoveAI.VectorRotate(Vector3.forward, -90f * Mathf.Deg2Rad);
		Assert.Equal(1f, right.x, 3);
		Assert.Equal(0f, right.z, 3);
	}
}
