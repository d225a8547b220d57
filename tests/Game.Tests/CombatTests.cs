/*
 * Drives a freshly started game under the engine host and checks combat end to end: hits and their
 * damage, cooldowns, MP costs, the shortcut bar, skill books, realisation, inner power and the HUD
 * panels that show them. xUnit builds a new instance for each test, and the base constructor
 * resets the world before this constructor boots to the menu, starts a new game and keeps the
 * major actor as hero. Tests then spawn enemies with Enemy, advance game time with Run or Press,
 * and assert on attributes and UI objects. NoErrors, Bag and Hud are shared helpers: NoErrors
 * fails on logged errors, Bag fills the bag, and Hud switches to normal play.
 */
using System.Collections;
using UnityEngine;
using Xunit;

// Combat: attacks, moves, the bar, books, realisation, inner power, teams.
public class CombatTests : HostTest
{
	/// <summary>
	/// The player's major actor, read once per test after the new game has loaded; calls that take
	/// an actor id address it as 10100.
	/// </summary>
	Actor hero;

	// a new game from the menu, behind the licence gate
	public CombatTests()
	{
		// The base constructor has already reset the world and statics, so every test boots from
		// scratch.
		BootToMenu();
		GameObject.Find("EnterGameButtonPanel").GetComponent<MainMenu>().EnterStartGame();
		// Three seconds of frames pass before the major actor is read, so the new game's start-up
		// has run.
		Run(3f);
		hero = Main.actorMgr.GetMajor();
	}

	/// <summary>
	/// Spawns actor 30100 at (0, 0, z); across these tests it starts with 200 HP, and positive z is
	/// in front of the hero, negative z behind.
	/// </summary>
	Actor Enemy(float z)
	{
		return Main.actorMgr.CreateActor(new Vector3(0f, 0f, z), 30100, 0, 0, "");
	}

	static void NoErrors()
	{
		// The failure message joins every logged error, so a failing test shows what the game
		// reported.
		Assert.True(UnityHost.Errors.Count == 0, string.Join("\n", UnityHost.Errors));
	}

	int HP(Actor a)
	{
		return a.attrCtrl.GetAttribute(AttributeType.HP);
	}

	// Fills the bag as a loaded save does (item id, count pairs).
	static void Bag(params int[] idNum)
	{
		ItemArchive archive = new ItemArchive();
		// The arguments are read in pairs; an odd count makes idNum[i + 1] run past the end of the
		// array.
		for (int i = 0; i < idNum.Length; i += 2)
		{
			OneItemArchive one = new OneItemArchive();
			one.nID = idNum[i];
			one.nNum = idNum[i + 1];
			archive.itemList.Add(one);
		}
		Main.itemMgr.LoadArchive(archive);
	}

	[Fact]
	public void HeroStartsWithTableMovesOnTheBarAndHisNeiGongRunning()
	{
		// Both the normal attack and move 1101 are learned from the start, with no book or
		// realisation.
		Assert.True(hero.skillCtrl.IsSkillLearned(Fighter.s_nNormalAttackID1) && hero.skillCtrl.IsSkillLearned(1101));
		Assert.Equal(5500, Main.actorMgr.GetCurNeiGong(10100).neiGongInfo.nID);
		Assert.True(HasBuff(hero, 102));
		// the sword's hidden buff and the NeiGong's, as the HUD reads them
		ArrayList buffs = hero.GetRoleStatus().arrBuff;
		Assert.Equal(2, buffs.Count);
		Assert.Contains(buffs.ToArray(), b => ((BuffStatus)b).nBuffID == 102);
		// The bar holds ShortcutController.s_nShortcutNum slots; slot 0 has skill id 1, the same
		// skill the damage test loads as the normal attack, slot 1 has move 1101, and slot 2
		// starts empty.
		ShortcutItem[] bar = Main.actorMgr.GetSkillList(0);
		Assert.Equal(ShortcutController.s_nShortcutNum, bar.Length);
		Assert.Equal(1, bar[0].skillStatus.fightSkillInfo.nID);
		Assert.Equal(1101, bar[1].skillStatus.fightSkillInfo.nID);
		Assert.False(bar[2].bUsed);
	}

	[Fact]
	public void ClickOnEnemyHitsItAndTheAttackCoolsDown()
	{
		Actor enemy = Enemy(1.5f);
		// A click both selects the enemy and strikes it at once, because 1.5 is within reach: 200
		// − 35 = 165.
		enemy.inputCtrl.LeftClicked();
		Assert.Same(enemy, Main.actorMgr.GetCurSelectedActor());
		// attack 30 + 10 (sword) against defence 5
		Assert.Equal(165, HP(enemy));
		// The attack is now cooling, so a second use fails and leaves HP at 165.
		Assert.False(hero.fighter.UseSkill(Fighter.s_nNormalAttackID1, enemy, false));
		Assert.Equal(165, HP(enemy));
		// After 1.1 s the cooldown is over and the next hit takes HP from 165 to 130.
		Run(1.1f);
		Assert.True(hero.fighter.UseSkill(Fighter.s_nNormalAttackID1, enemy, false));
		Assert.Equal(130, HP(enemy));
		// Being hit puts the enemy into its fight state.
		Assert.True(enemy.stateCtrl.IsInFight());
		NoErrors();
	}

	[Fact]
	public void GroundSwingHitsOnlyEnemiesInFrontAndInReach()
	{
		Actor front = Enemy(1.5f);
		Actor behind = Enemy(-1.5f);
		Actor far = Enemy(5f);
		// With no target the swing hits the ground in front: the enemy at 1.5 loses 35, while the
		// one behind and the one 5 units away keep 200.
		Assert.True(hero.fighter.UseSkill(Fighter.s_nNormalAttackID1, null, false));
		Assert.Equal(165, HP(front));
		Assert.Equal(200, HP(behind));
		Assert.Equal(200, HP(far));
	}

	[Fact]
	public void EnemyInReachStrikesTheHeroOncePerCooldown()
	{
		Main.actorMgr.CreateActor(new Vector3(0f, 0f, 1.5f), 30200, 1, 180, "");
		// Over 1.5 s the hero takes two hits of 40 − 15 = 25, so HP goes from 500 (the full HP the
		// medicine test caps at) to 450.
		Run(1.5f);
		// attack 40 against defence 10 + 5 (the NeiGong's buff), twice in 1.5 s
		Assert.Equal(450, HP(hero));
		NoErrors();
	}

	[Fact]
	public void FarEnemyClickWalksUpAndHitsOnArrival()
	{
		// At 8 units the enemy is out of reach, so the click alone deals nothing; the hero must
		// walk up first.
		Actor enemy = Enemy(8f);
		enemy.inputCtrl.LeftClicked();
		Assert.Equal(200, HP(enemy));
		Run(3f);
		Assert.True(HP(enemy) < 200);
		// After 3 s the hero has closed to 2 units or less and the hit on arrival has landed.
		Assert.True(hero.moveCtrl.GetDistance(enemy) <= 2f);
		NoErrors();
	}

	[Fact]
	public void MoveNeedsTargetMpAndItsNeiGongKind()
	{
		Actor enemy = Enemy(2.5f);
		// Without a target the move fails and spends none of the 200 MP.
		Assert.False(hero.fighter.UseSkill(1101, null, false));
		Assert.Equal(200, hero.GetRoleStatus().nMP);
		// UseSkill with a null target falls back to the selected actor, so selecting the enemy is
		// enough.
		Main.actorMgr.SetSelectedActor(enemy);
		Assert.True(hero.fighter.UseSkill(1101, null, false));
		// The move costs 10 MP, and it hits the enemy at 2.5.
		Assert.Equal(190, hero.GetRoleStatus().nMP);
		Assert.True(HP(enemy) < 200);
		Assert.True(hero.skillCtrl.GetSkillStatus(1101).IsCooling());
		// 5.1 s outlasts the move's cooldown, so after this only MP and inner power can stop it.
		Run(5.1f);
		// From 190 this leaves 5 MP, less than the 10 the move costs.
		hero.attrCtrl.ChangeMP(-185);
		Assert.False(hero.fighter.CanUseSkill(1101));
		// HP and MP are refilled so the next refusal can only come from the inner power.
		hero.attrCtrl.HPMPToFull();
		Assert.True(hero.skillCtrl.UseSkillBook(0, 5505));
		Assert.True(Main.actorMgr.SetCurNeiGong(10100, 5505));
		// With 5505 running the move is refused again, so 1101 works only under a NeiGong of its
		// kind.
		Assert.False(hero.fighter.CanUseSkill(1101));
		Assert.True(HasBuff(hero, 102));
		// 5600 was never learned, so switching to it fails; the hero knows only 5500 and 5505.
		Assert.False(Main.actorMgr.SetCurNeiGong(10100, 5600));
		Assert.Equal(2, Main.actorMgr.GetNeiGong(10100).Count);
		// 1102 is not learned at the start, and 4242 is not a skill at all.
		Assert.False(hero.fighter.UseSkill(1102, enemy, false));
		Assert.False(hero.fighter.UseSkill(4242, enemy, false));
	}

	[Fact]
	public void DamageRisesWithLevelInnerPowerAndCriticalAndFallsWithDefence()
	{
		Actor enemy = Enemy(1.5f);
		FightSkillInfo normal = Main.dataMgr.skillData.GetSkillInfo(1);
		FightSkillInfo yin = Main.dataMgr.skillData.GetSkillInfo(1101);
		// GetDamage is called directly here, so no hit lands and the enemy's HP stays untouched
		// while the arguments vary.
		Assert.Equal(35, hero.fighter.GetDamage(enemy, normal, 1, false));
		// The third argument is the move's level: 35 at level 1 and 43 at level 3.
		Assert.Equal(43, hero.fighter.GetDamage(enemy, normal, 3, false));
		// The last argument is a critical hit: 52 against 35.
		Assert.Equal(52, hero.fighter.GetDamage(enemy, normal, 1, true));
		// A YinXing bonus of 20 raises only move 1101 (to 55); the normal attack stays at 35.
		hero.attrCtrl.ChangeAttribute(AttributeType.YinXingNeiGongShangHai, 20, true);
		Assert.Equal(55, hero.fighter.GetDamage(enemy, yin, 1, false));
		Assert.Equal(35, hero.fighter.GetDamage(enemy, normal, 1, false));
		enemy.attrCtrl.ChangeAttribute(AttributeType.JianShang, 50, true);
		// JianShang 50 on the enemy cuts 35 to 17.
		Assert.Equal(17, hero.fighter.GetDamage(enemy, normal, 1, false));
		hero.attrCtrl.ChangeAttribute(AttributeType.WuLiPoFang, 100, true);
		// WuLiPoFang 100 on the hero gets back some of the cut, to 20.
		Assert.Equal(20, hero.fighter.GetDamage(enemy, normal, 1, false));
		enemy.attrCtrl.ChangeAttribute(AttributeType.WuLiFangYu, 1000, true);
		hero.attrCtrl.ChangeAttribute(AttributeType.WuLiPoFang, -100, true);
		// Defence 1000 with no penetration still leaves 1 damage, not zero or below.
		Assert.Equal(1, hero.fighter.GetDamage(enemy, normal, 1, false));
	}

	[Fact]
	public void DodgedHitDealsNothingButSpendsTheMove()
	{
		Actor enemy = Enemy(1.5f);
		// ShanBi 100 makes the enemy dodge the hits in this test.
		enemy.attrCtrl.ChangeAttribute(AttributeType.ShanBi, 100, true);
		// A dodged hit still counts as a used move: the call returns true and the cooldown starts.
		Assert.True(hero.fighter.UseSkill(Fighter.s_nNormalAttackID1, enemy, false));
		Assert.Equal(200, HP(enemy));
		Assert.True(hero.skillCtrl.GetSkillStatus(1).IsCooling());
		// With the last argument true the call succeeds while the move is still cooling, and the
		// hit is dodged again.
		Assert.True(hero.fighter.UseSkill(Fighter.s_nNormalAttackID1, enemy, true));
		Assert.Equal(200, HP(enemy));
	}

	[Fact]
	public void DefeatedTeamGivesExpAndLootAndTheHeroLevelsUp()
	{
		// the level's trigger brings its team when the hero walks in; they close in to fight
		hero.moveCtrl.MoveTo(GameObject.Find("NpcInit").transform.position);
		// Five seconds let the team come out and close in before the enemy is looked up.
		Run(5f);
		Actor enemy = (Actor)Main.actorMgr.GetActorsFromID(30100)[0];
		Assert.True(enemy.stateCtrl.IsInFight() && hero.stateCtrl.IsInFight());
		// 95 experience stays short of the 100 that level 1 needs, so the level-up below comes
		// from the kill.
		hero.attrCtrl.AddExp(95);
		// Forced hits ignore the cooldown; six of 35 make 210, more than the enemy's 200 HP.
		for (int i = 0; i < 6; i++)
		{
			hero.fighter.UseSkill(Fighter.s_nNormalAttackID1, enemy, true);
		}
		Assert.True(enemy.stateCtrl.IsDead());
		Assert.Equal(0, HP(enemy));
		Assert.Equal(2, hero.attrCtrl.GetAttribute(AttributeType.Level));
		// 95 + the kill's experience − 100 = 5 shows the kill gave 10; level 2 then needs 200.
		Assert.Equal(5, hero.GetRoleStatus().nExp);
		Assert.Equal(200, hero.GetRoleStatus().nUpgradeExp);
		// The dead enemy's drop bag holds between 10 and 30 money.
		Assert.InRange(GameObject.Find("DropBag").GetComponent<DropItem>().dropBag.nMoney, 10, 30);
		NoErrors();
	}

	[Fact]
	public void BarMovesByClickHotkeyAndRightButton()
	{
		Actor enemy = Enemy(1.5f);
		Main.actorMgr.SetSelectedActor(enemy);
		// Slot 1 holds move 1101: 10 MP spent and 35 damage.
		Main.actorMgr.UseShortcutItem(1);
		Assert.Equal(190, hero.GetRoleStatus().nMP);
		Assert.Equal(165, HP(enemy));
		// Hotkeys work only in normal play.
		Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
		// Alpha1 is slot 0, the normal attack (1101 is still cooling), so HP goes from 165 to 130.
		Press(KeyCode.Alpha1);
		Assert.Equal(130, HP(enemy));
		Main.actorMgr.SetRightButtonShortcut(0, true);
		// Only one slot keeps the right-button mark; marking slot 1 clears slot 0.
		Main.actorMgr.SetRightButtonShortcut(1, true);
		Assert.False(Main.actorMgr.GetSkillList(0)[0].bSetRightClick);
		// After 5.1 s move 1101 is off cooldown, so the right button can use it: MP 190 → 180.
		Run(5.1f);
		hero.shortcutCtrl.RightClickUseSkill();
		Assert.Equal(180, hero.GetRoleStatus().nMP);
		NoErrors();
	}

	[Fact]
	public void BarIsArrangedAndAnItemOnItIsUsedUntilGone()
	{
		// Putting 1101 in slot 5 moves it: slot 1 empties rather than holding a copy.
		Main.actorMgr.AddSkillShortcut(10100, 1101, 5);
		ShortcutItem[] bar = Main.actorMgr.GetSkillList(0);
		Assert.False(bar[1].bUsed);
		Assert.Equal(1101, bar[5].skillStatus.fightSkillInfo.nID);
		// 1102 is not learned, so slot 6 stays empty; slot 99 is out of range and must only be
		// ignored.
		Main.actorMgr.AddSkillShortcut(10100, 1102, 6);
		Main.actorMgr.AddSkillShortcut(10100, 1101, 99);
		Assert.False(bar[6].bUsed);
		Main.actorMgr.RemoveShortcut(10100, 5);
		Assert.False(bar[5].bUsed);

		// At 6 units the enemy is beyond melee reach, so the 35 damage below comes from the thrown
		// item.
		Actor enemy = Enemy(6f);
		Main.actorMgr.SetSelectedActor(enemy);
		Bag(3001, 2);
		Main.actorMgr.AddItemShortcut(10100, 3001, 2);
		Assert.Equal(ShortcutType.Item, bar[2].eType);
		Main.actorMgr.UseShortcutItem(2);
		Assert.Equal(165, HP(enemy));
		// Each use takes one from the slot's stack: 2 → 1.
		Assert.Equal(1, bar[2].item.nNum);
		Assert.False(hero.shortcutCtrl.CanUseShortcutItem(2));
		// The item cools for about 3 s before the second throw.
		Run(3.1f);
		Assert.True(hero.shortcutCtrl.CanUseShortcutItem(2));
		Main.actorMgr.UseShortcutItem(2);
		Assert.Equal(130, HP(enemy));
		// The last use empties the stack and frees the slot.
		Assert.False(bar[2].bUsed);
		NoErrors();
	}

	[Fact]
	public void ItemPutOnTheBarIsUsedByItsKeyBeforeTheHudRedraws()
	{
		Hud("MainPanel/MajorInfo");
		// The HUD is drawn once before the item is placed, so the Alpha3 press meets a bar the HUD
		// has not yet shown.
		UnityHost.RunFrame();
		Main.actorMgr.SetSelectedActor(Enemy(6f));
		Bag(3001, 2);
		Main.actorMgr.AddItemShortcut(10100, 3001, 2);
		// Alpha3 is slot 2, where the item was just placed.
		Press(KeyCode.Alpha3);
		Assert.Equal(1, Main.actorMgr.GetSkillList(0)[2].item.nNum);
		NoErrors();
	}

	[Fact]
	public void BooksTeachWuGongAndNeiGongOnceAndOnlyTheirOwner()
	{
		Bag(5101, 2, 5102, 1);
		// Book 5101 teaches WuGong 6101 and uses up one copy; its move 1102 still needs
		// realisation.
		Assert.True(Main.itemMgr.UseItem(hero, 5101));
		Assert.True(hero.skillCtrl.IsSkillLearned(6101));
		Assert.False(hero.skillCtrl.IsSkillLearned(1102));
		Assert.Equal(1, Main.itemMgr.GetItem(5101).nNum);
		// A book for a WuGong that is already known is not used up.
		Main.itemMgr.UseItem(hero, 5101);
		Assert.Equal(1, Main.itemMgr.GetItem(5101).nNum);
		// Book 5102 teaches NeiGong 5505 and is used up.
		Assert.True(Main.actorMgr.UseItem(10100, 5102));
		Assert.NotNull(hero.skillCtrl.GetNeiGongByID(5505));
		Assert.False(Main.itemMgr.HaveItem(5102, 1));
		Main.actorMgr.DisplayActor(10200);
		Actor friend = (Actor)Main.actorMgr.GetActorsFromID(10200)[0];
		// Companion 10200 cannot learn 6101, which only the hero can.
		Assert.False(friend.skillCtrl.LearnWuGong(6101));
		Assert.False(friend.skillCtrl.UseSkillBook(0, 0));
	}

	[Fact]
	public void RealisationSpendsItemAndPointsToLearnThenRaiseAMove()
	{
		// No realisation entry exists for 1102 until its WuGong is learned.
		Assert.Null(hero.skillCtrl.GetRealization(1102));
		Assert.True(hero.skillCtrl.LearnWuGong(6101));
		Bag(7101, 3, 2001, 1);
		// the hero starts with 2 points
		Assert.False(hero.skillCtrl.RealizeSkill(1102, 2001));
		Assert.True(hero.skillCtrl.RealizeSkill(1102, 7101));
		Assert.Equal(1, hero.skillCtrl.GetSkillStatus(1102).nLevel);
		// Each realisation raises the level by one and costs one point and one 7101: points 2 → 0,
		// items 3 → 1.
		Assert.True(hero.skillCtrl.RealizeSkill(1102, 7101));
		Assert.Equal(2, hero.skillCtrl.GetSkillStatus(1102).nLevel);
		Assert.Equal(0, hero.attrCtrl.GetAttribute(AttributeType.SkillPoint));
		Assert.Equal(1, Main.itemMgr.GetItem(7101).nNum);
		// With no points left the third attempt fails even though a 7101 is still held.
		Assert.False(hero.skillCtrl.RealizeSkill(1102, 7101));
		hero.attrCtrl.ChangeAttribute(AttributeType.SkillPoint, 1, true);
		// At the maximum level a realisation is refused despite both a point and an item.
		Main.actorMgr.Test_LearnSkill(1102, SkillController.s_nMaxSkillLevel);
		Assert.False(hero.skillCtrl.RealizeSkill(1102, 7101));
	}

	[Fact]
	public void MartialArtsWindowListsMovesAndRealisesOneOnConfirm()
	{
		Assert.True(hero.skillCtrl.LearnWuGong(6101));
		Transform panel = Hud("WuGongPanel");
		// F3 opens the martial arts window in normal play.
		Press(KeyCode.F3);
		Transform grid = panel.Find("WuGongAnchor/WuGongUI/WuGongGrid");
		OneItemDragEvent slot1 = grid.Find("SkillItem1").GetComponent<OneItemDragEvent>();
		OneItemDragEvent slot2 = grid.Find("SkillItem2").GetComponent<OneItemDragEvent>();
		Assert.Equal(1101, slot1.GetItemData().itemID);
		Assert.Equal("skill", slot1.GetItemData().itemType);
		// Only learned moves can be dragged: 1101 can and 1102 cannot; the third slot is empty (id
		// 0).
		Assert.True(slot1.isCanDrag);
		Assert.Equal(1102, slot2.GetItemData().itemID);
		Assert.False(slot2.isCanDrag);
		Assert.Equal(0, grid.Find("SkillItem3").GetComponent<OneItemDragEvent>().GetItemData().itemID);
		Assert.Equal(Localization.Localize("NewZhaoShiUI-KeLingWu"), panel.GetComponent<WuGongWindows>().wugongObj.ShowSkill(1102).zsState);

		Bag(7101, 1);
		// A click on the unlearned move opens the confirm window with the 7101 it will spend.
		slot2.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Assert.True(LingWuSureWindow.IsOpenSkillInputNameWnd());
		Assert.Equal(7101, LingWuSureWindow.itemID);
		GameObject sure = panel.Find("LingWuSureUI/SureButton").gameObject;
		// Confirming spends the item and a point, learns 1102 and makes its slot draggable.
		UIEventListener.Get(sure).onClick(sure);
		Assert.False(LingWuSureWindow.IsOpenSkillInputNameWnd());
		Assert.True(hero.skillCtrl.IsSkillLearned(1102));
		Assert.True(slot2.isCanDrag);
		// The points label ends in 1: the hero's 2 points less the one just spent.
		Assert.EndsWith("1", panel.Find("WuGongPointAnchor/WuGongPoint/SkillPointLabel").GetComponent<UILabel>().text);
		NoErrors();
	}

	[Fact]
	public void PassiveMoveOnTheBarSwitchesOnAndOff()
	{
		Main.actorMgr.Test_LearnSkill(1102, 1);
		Main.actorMgr.AddSkillShortcut(10100, 1102, 3);
		ShortcutItem slot = Main.actorMgr.GetSkillList(0)[3];
		Assert.True(hero.shortcutCtrl.CanUseShortcutItem(3));
		// A passive move on the bar is toggled: the first use switches it on, the second off.
		Main.actorMgr.UseShortcutItem(3);
		Assert.True(slot.skillStatus.bActive);
		Main.actorMgr.UseShortcutItem(3);
		Assert.False(slot.skillStatus.bActive);
		// A passive move cannot be cast like an active one.
		Assert.False(hero.fighter.UseSkill(1102, null, false));
	}

	// the opening talk over, as the story's end leaves it: normal play with the HUD up
	static Transform Hud(string path)
	{
		// Normal state plus the main window is what the HUD tests need before they read UI
		// objects.
		Main.stateMgr.setCurrState(GameStateManager.GameState.Normal);
		FightUIInterface.SetMainWindow(true);
		// The path is resolved under "UI Root"; a wrong path gives null.
		return GameObject.Find("UI Root").transform.Find(path);
	}

	static string Text(Transform t, string path)
	{
		return t.Find(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void HitShowsItsDamageNumberAndTheEnemyHPBar()
	{
		Transform nums = Hud("FightNumTweenUI");
		Actor enemy = Enemy(1.5f);
		enemy.inputCtrl.LeftClicked();
		// The first damage number shows 35 in white.
		Assert.Equal("[ffffff]35[-]", Text(nums.GetChild(0), "Label"));
		// Half a second gives the scene's HP bar time to appear and update.
		Run(0.5f);
		// the newest bar (the level's merchant has his own)
		Transform bars = GameObject.Find("SceneXueTiaoUI").transform;
		Transform bar = bars.GetChild(bars.childCount - 1);
		// 165 / 200 = 0.825 of the bar remains after one hit.
		Assert.Equal(0.825f, bar.Find("Obj/XueUI/Foreground").GetComponent<UISprite>().fillAmount, 3);
		Assert.StartsWith("LV.1 ", Text(bar, "Obj/NameLabel"));
		NoErrors();
	}

	[Fact]
	public void HudRedrawsTheHeroPanelAfterAChange()
	{
		Transform major = Hud("MainPanel/MajorInfo");
		// 150 experience reaches level 2 with 50 over, and 50 / 200 = 0.25 fills the bar.
		hero.attrCtrl.AddExp(150);
		hero.attrCtrl.ChangeAttribute(AttributeType.HP, -100, true);
		// The HUD reads the changes only on the next frame.
		UnityHost.RunFrame();
		Assert.Equal("LV 2", Text(major, "LevelLabel"));
		Assert.StartsWith("+", Text(major, "RedLabel"));
		Assert.Equal(0.25f, major.Find("PlayerEXP").GetComponent<UISprite>().fillAmount, 3);
		NoErrors();
	}

	[Fact]
	public void BuffShowsOnTheHudUntilItRunsOut()
	{
		Transform grid = Hud("MainPanel/MajorInfo/BuffGrid");
		// The new buff comes first in the grid and pushes the NeiGong's visible buff to the second
		// entry; the sword's hidden buff takes no entry.
		hero.buffCtrl.AddBuff(201, null, 100, true);
		UnityHost.RunFrame();
		Assert.True(grid.Find("OneBuffUI1").gameObject.activeSelf);
		Assert.Equal(201, grid.Find("OneBuffUI0").GetComponent<OneBuffData>().GetBuffData().buffID);
		// After 3.2 s buff 201 has run out, so only one entry stays on.
		Run(3.2f);
		Assert.False(grid.Find("OneBuffUI1").gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TeammatesAndASelectedEnemysTeamHaveTheirPanels()
	{
		Transform main = Hud("MainPanel");
		Main.actorMgr.DisplayActor(10200);
		Main.actorMgr.DisplayActor(10300);
		// a bandit of a three-enemy team, with its boss
		Main.actorMgr.DisplayTeam(300);
		Run(2f);
		Actor enemy = (Actor)Main.actorMgr.GetActorsFromID(30100)[0];
		Main.actorMgr.SetSelectedActor(enemy);
		// Setting Main.bUpdateUI makes the next frame redraw the panels.
		Main.bUpdateUI = true;
		UnityHost.RunFrame();
		NoErrors();
		// The second teammate panel shows 10300, the second companion displayed.
		Transform mate = main.Find("TeammateTable/TeammateUI1");
		Assert.True(mate.gameObject.activeSelf);
		Assert.Equal(Main.dataMgr.npcData.GetNPCInfo(10300).szName, Text(mate, "TeammateName"));
		// the boss and the selected bandit, each in its panel
		ArrayList shown = Main.actorMgr.GetBossStatus();
		Assert.Contains(enemy.GetRoleStatus(), shown.ToArray());
		for (int i = 0; i < shown.Count; i++)
		{
			Transform foe = main.Find("EnemyGrid/EnemyInfo" + i);
			Assert.True(foe.gameObject.activeSelf);
			Assert.Equal("LV. " + ((RoleStatus)shown[i]).nLevel, Text(foe, "LevelLabel"));
			Assert.Equal(((RoleStatus)shown[i]).szName, Text(foe, "EnemyName"));
		}
		// Exactly two enemy panels are shown: the selected bandit and its boss.
		Assert.Equal(2, shown.Count);
	}

	[Fact]
	public void AttributeWindowShowsEachOfTheFivePartyMembers()
	{
		int[] party = { 10100, 10200, 10300, 10400, 10500 };
		Transform heads = Hud("AttributePanel/ActorList");
		// The loop starts at 1 because the hero is already in the party.
		for (int i = 1; i < party.Length; i++)
			Main.actorMgr.DisplayActor(party[i]);
		Press(KeyCode.F1);
		for (int i = 0; i < party.Length; i++)
		{
			// Selecting each head in turn sets UIRoleHeadList.currHeroID to that member's id.
			heads.GetComponent<UIRoleHeadList>().OnSelectedActor(heads.Find("Role_" + i).gameObject);
			Assert.Equal(party[i], UIRoleHeadList.currHeroID);
		}
		NoErrors();
	}

	[Fact]
	public void InnerPowerWindowSwitchesTheHerosTechnique()
	{
		GameObject ng = Hud("MainPanel/MajorInfo/NeiGongUI").gameObject;
		Assert.True(hero.skillCtrl.UseSkillBook(0, 5505));
		// A click on the HUD's NeiGong icon opens the window; one frame draws its list.
		UIEventListener.Get(ng).onClick(ng);
		UnityHost.RunFrame();
		Transform list = GameObject.Find("UI Root").transform.Find("AttributePanel/NeiGongWindow/NeiGongChilds/NeiGongList");
		// The second entry is 5505, the NeiGong just learned; clicking it makes 5505 the hero's
		// current one.
		GameObject slot = list.Find("NeiGongChild1").gameObject;
		UIEventListener.Get(slot).onClick(slot);
		Assert.Equal(5505, Main.actorMgr.GetCurNeiGong(10100).neiGongInfo.nID);
		// Hovering the entry fills the tip with the NeiGong's name.
		UIEventListener.Get(slot).onHover(slot, true);
		Transform tip = GameObject.Find("NeiGongTip").transform;
		Assert.Equal(Main.dataMgr.neiGongData.GetNeiGongInfo(5505).szName, Text(tip, "NeiGongNameUI"));
		NoErrors();
	}
}
