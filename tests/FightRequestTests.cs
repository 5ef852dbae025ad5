using UnityEngine;
using Xunit;

/// <summary>Jobs 13 and 20 to 26: what the fight sends to the server, and targeting.</summary>
public class FightRequestTests : GameTest
{
	static readonly OperateInfo SkillKey = new OperateInfo { keyType = OperateInfo.QuickKeyType.SKILL_KEY, keyID = "k1", operateCommand = "fire" };

	static void CanAttack(NetMessageType type, string attacker, string target = "hero01") =>
		Raise(GameEventType.GAME_NOTIFY_CAN_ATTACK_EVENT, new NotifyCanAttackMsg(type) { attackerID = attacker, targetId = target });

	static void Vfx(GameEventType type, float radius) =>
		Raise(type, new VFXData { isSingle = false, currentPos = new Vector3(0, 0, 0), vialdRadius = radius });

	/// <summary>A player p1 at (4, 0, 0) with its pet, and the hero's own pet, both beside their owners.</summary>
	static void PlayerAndPets()
	{
		Players(Player("p1", 4, 0));
		Monsters(Monster("hisPet", 0, 0, followId: "p1"), Monster("myPet", 0, 0, followId: "hero01"));
	}

	[Fact]
	public void MonsterThatMayAttackStrikesInReachOrWalksToTheHero()
	{
		// m1 at 1.5 (near) and m3 at 5 (far) strike at once with "mc". m2 at 6 and m4 at 12 send
		// "cc" and walk in, ending at x 1.5 and z 8, within the 10.5 units that three seconds at
		// 3.5 a second allow. The attack on p1 sends nothing.
		Monsters(Monster("m1", 1.5f), Monster("m2", 6), Monster("m3", 0, 5), Monster("m4", 0, 12));

		CanAttack(NetMessageType.NOTIFY_NEAR_CAN_ATTACK_ID, "m1");
		CanAttack(NetMessageType.NOTIFY_NEAR_CAN_ATTACK_ID, "m2");
		CanAttack(NetMessageType.NOTIFY_FAR_CAN_ATTACK_ID, "m3");
		CanAttack(NetMessageType.NOTIFY_FAR_CAN_ATTACK_ID, "m4");
		CanAttack(NetMessageType.NOTIFY_NEAR_CAN_ATTACK_ID, "m2", target: "p1");
		Frames(3);

		Assert.Equal(new[] { "mc m1", "cc m2", "mc m3", "cc m4" }, Sent());
		Assert.Equal(-1f, controller.monsterDic["m1"].transform.forward.x, 3);
		AssertAt(new Vector3(1.5f, 0, 0), controller.monsterDic["m2"]);
		AssertAt(new Vector3(0, 0, 8), controller.monsterDic["m4"]);
	}

	[Fact]
	public void HurtIsReportedByTheQuickKey()
	{
		Monsters(Monster("m1", 2));
		Hero.TargetNpc = controller.monsterDic["m1"];
		SkillData single = new SkillData { skillID = "s1", isReportHurt = true, singleAttack = true };

		// Of the first two raises, with no quick key and with the normal key, only one "hurt m1"
		// comes out. With the skill key, s1 sends the target and skill id, s2 (no hurt report)
		// sends nothing, and the buff names the hero. The potion key sends its Index whatever the
		// skill is.
		Raise(GameEventType.GAME_REPORT_CALCULATE_HURT_EVENT, single);
		UserData.Instance.currentQuickKey = new OperateInfo { keyType = OperateInfo.QuickKeyType.NORMAL_KEY };
		Raise(GameEventType.GAME_REPORT_CALCULATE_HURT_EVENT, single);
		UserData.Instance.currentQuickKey = SkillKey;
		Raise(GameEventType.GAME_REPORT_CALCULATE_HURT_EVENT, single);
		Raise(GameEventType.GAME_REPORT_CALCULATE_HURT_EVENT, new SkillData { skillID = "s2", isReportHurt = false, singleAttack = true });
		Raise(GameEventType.GAME_REPORT_CALCULATE_HURT_EVENT, new SkillData { skillID = "buff", isBuffSkill = true });
		UserData.Instance.currentQuickKey = new OperateInfo { keyType = OperateInfo.QuickKeyType.YAO_KEY, Index = "2" };
		Raise(GameEventType.GAME_REPORT_CALCULATE_HURT_EVENT, single);

		Assert.Equal(new[] { "hurt m1", "skillhurt m1 s1", "skillhurt hero01 buff", "eatyao 2" }, Sent());
	}

	[Fact]
	public void AreaHurtTakesEveryEnemyInTheRadius()
	{
		UserData.Instance.currentQuickKey = SkillKey;
		Monsters(Monster("m1", 3), Monster("m2", 10));
		PlayerAndPets();
		Players(Player("p2", 2, 0));
		controller.netPlayerDic["p2"].otherData.CurrentGameLevel = 1;
		Players(Player("mate", 0, 3));
		Teammate("mate");
		Monsters(Monster("matePet", 0, 0, followId: "mate"));
		Loading();

		// Radius 6 takes m1 (3), hisPet, p1 (4) and the teammate mate (3). It leaves out m2 (10),
		// the pets of the hero and the teammate, and p2 in game level 1. Once the hero is at level
		// 4, the players drop out.
		Vfx(GameEventType.GAME_REPORT_CALCULATE_VFX_HURT_EVENT, 6);
		UserData.Instance.Level = 4;
		Vfx(GameEventType.GAME_REPORT_CALCULATE_VFX_HURT_EVENT, 6);

		Assert.Equal(new[] { "skillhurt m1*hisPet*p1*mate* k1", "skillhurt m1*hisPet* k1" }, Sent());
	}

	[Fact]
	public void TauntTakesTheMonstersInTheRadiusOrShowsATip()
	{
		UserData.Instance.currentQuickKey = SkillKey;
		MonsterInfo boss = Monster("boss", 2);
		// Grade 99 keeps the boss out of taunts even at distance 2.
		boss.monsterGradeType = 99;
		Monsters(Monster("m1", 3), Monster("m2", 10), boss);
		PlayerAndPets();
		Loading();

		Vfx(GameEventType.GAME_CHAOFENG_VFX_EVENT, 6);
		Assert.Empty(Tips());
		// At radius 1 nothing is taken, yet the empty list still goes out as "skillhurt  k1", with
		// two spaces, along with the tip.
		Vfx(GameEventType.GAME_CHAOFENG_VFX_EVENT, 1);

		Assert.Equal(new[] { "skillhurt m1*hisPet* k1", "skillhurt  k1" }, Sent());
		Assert.Equal(new[] { "附近没有可以嘲讽的怪物" }, Tips());
	}

	[Fact]
	public void TeamHealTakesTheHeroThenTheTeammatesInTheRadius()
	{
		UserData.Instance.currentQuickKey = SkillKey;
		Players(Player("mate1", 3, 0), Player("mate2", 15, 0), Player("other", 2, 0));
		Teammate("mate1");
		Teammate("mate2");
		Loading();

		// The hero comes first, then teammates within 6; mate2 at 15 and the non-teammate other
		// are left out.
		Vfx(GameEventType.GAME_REPORT_ADDHP_VFX_CHOOSEFRIEND_EVENT, 6);

		Assert.Equal(new[] { "skillhurt hero01*mate1* k1" }, Sent());
	}

	[Fact]
	public void NextTargetCyclesThroughTheNearestWithinFifteen()
	{
		MonsterInfo boss = Monster("boss", 2);
		boss.monsterGradeType = 99;
		Monsters(Monster("m1", 6), Monster("m2", 0, 3), Monster("m3", 20), boss, Monster("myPet", 0, 0, followId: "hero01"));
		Players(Player("p1", 0, -9));
		Loading();

		List<string> targets = new List<string>();
		for (int i = 0; i < 4; i++)
		{
			// Nearest first: m2 (3), m1 (6), p1 (9), then back to m2. The boss, m3 at 20, the
			// hero's pet and the null entries never come up.
			Raise(GameEventType.GAME_CHANGE_TARGET_EVENT, null);
			targets.Add(Hero.TargetNpc.NpcID);
		}

		Assert.Equal(new[] { "m2", "m1", "p1", "m2" }, targets);

		controller.monsterDic["m1"].transform.position = new Vector3(30, 0, 0);
		Raise(GameEventType.GAME_CHANGE_TARGET_EVENT, null);
		Assert.Equal("m2", Hero.TargetNpc.NpcID);
	}

	[Fact]
	public void SkillButtonPicksTheNearestMonsterAndSendsItsCommand()
	{
		// The guard at about 1.4 is nearer than m2 but is skipped for its CityGuardNPC key. The
		// line sent is operateCommand, a space and the target id.
		Monsters(Monster("m1", 4), Monster("m2", 0, 3), Monster("guard", 1, 1, key: "CityGuardNPC"));
		Loading();
		SkillDataAndOperateInfo button = new SkillDataAndOperateInfo { SkillData = new SkillData { attackRadius = 5 }, OperateInfo = SkillKey };

		Raise(GameEventType.GAME_TOUCH_OPERATE_BUTTON_EVENT, button);

		Assert.Equal(new[] { "fire m2" }, Sent());
		Assert.Same(controller.monsterDic["m2"], Hero.TargetNpc);
		Assert.Same(SkillKey, UserData.Instance.currentQuickKey);
		Assert.Single(Raised<object>(GameEventType.GAME_SHIELD_SKILL_OPERATE_EVENT));
	}

	[Fact]
	public void SkillButtonChecksGiveTheirTips()
	{
		Monsters(Monster("m1", 8), Monster("m2", 0, 4));
		Players(Player("p1", 3, 0), Player("mate", -3, 0));
		Teammate("mate");
		SkillDataAndOperateInfo button = new SkillDataAndOperateInfo { SkillData = new SkillData { attackRadius = 5 }, OperateInfo = SkillKey };
		GameEventType touch = GameEventType.GAME_TOUCH_OPERATE_BUTTON_EVENT;
		UserData user = UserData.Instance;
		OtherPlayerData p1 = controller.netPlayerDic["p1"].otherData;
		GameObject wall = new GameObject("wall") { tag = "Wall" };
		wall.AddComponent<CapsuleCollider>();
		wall.transform.position = new Vector3(0, 0, 2);

		// Each raise gives one tip in turn: the hero in game level 1, the hero at level 3 (under
		// 5), the target in game level 1, the target at level 4, a teammate, then m1 at 8, beyond
		// radius 5.
		Hero.TargetNpc = controller.netPlayerDic["p1"];
		user.CurrentGameLevel = 1;
		Raise(touch, button);
		user.CurrentGameLevel = 2;
		user.Level = 3;
		Raise(touch, button);
		user.Level = 10;
		p1.CurrentGameLevel = 1;
		Raise(touch, button);
		p1.CurrentGameLevel = 2;
		p1.level = "4";
		Raise(touch, button);
		Hero.TargetNpc = controller.netPlayerDic["mate"];
		Raise(touch, button);
		Hero.TargetNpc = controller.monsterDic["m1"];
		Raise(touch, button);
		Assert.Null(user.currentQuickKey);
		// m2 at 4 passes with the wall on layer 0 between them and sends "fire m2". Once moved to
		// layer 8, the same wall blocks the shot.
		Hero.TargetNpc = controller.monsterDic["m2"];
		Raise(touch, button);
		Assert.Same(SkillKey, user.currentQuickKey);
		wall.layer = 8;
		Raise(touch, button);
		Hero.TargetNpc = null;
		controller.monsterDic["m2"].transform.position = new Vector3(0, 0, 6);
		Raise(touch, button);

		Assert.Equal(new[] { "新手村里不能攻击其他玩家", "你只有3级, 5级以后才能攻击其他玩家", "对方在新手村里, 不能攻击", "对方只有4级, 不能攻击",
			"不能攻击队友", "目标超出技能范围", "有障碍物挡住了目标", "附近没有可攻击的目标" }, Tips());
		Assert.Equal(new[] { "fire m2" }, Sent());
	}

	[Fact]
	public void BeastsBirdsAndJhhNearTheHeroAreReportedAndAgainAfterThreeSeconds()
	{
		// Radius 5 + 0.4 × (monster level - 10), the difference clamped to -5..5, to the mesh's edge 0.5 nearer.
		Monsters(Monster("wolf", 4, type: MonsterType.Beast, lv: "10"), Monster("eagle", 0, 3, type: MonsterType.BIRD, lv: "0"),
			Monster("ghost", 0, -9, type: MonsterType.JHH, lv: "30"), Monster("looker", 1, 1, type: MonsterType.LOOKER));

		// By that radius, wolf (level 10, x 4) has 5 against 3.5 to its edge, and eagle (level 0,
		// clamped to -5) has 3 against 2.5. Ghost (level 30, clamped to 5) has 7 against 8.5, so
		// it is not reported. The looker's type is not reported either.
		Frames(0.6f);
		Assert.Equal(new[] { "mk wolf", "mk eagle" }, Sent());
		// There is no repeat within 2.6 s; by 3.6 s wolf is reported again, but eagle is not.
		Frames(2);
		Assert.Empty(Sent());
		Frames(1);
		Assert.Equal(new[] { "mk wolf" }, Sent());
	}
}
