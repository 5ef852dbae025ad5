/*
 * Raises fight notifications through EventCenter and checks what the scene shows for them: the
 * ActionParam integer on an NPC's Animator, its facing, effect objects hung under it, the
 * cut-blood number events GameTest records, and the "cwb" lines sent to the server for ids that
 * cannot be found. Each test starts with m1 three units along +x and m2 three along -x. The facing
 * and knockback assertions place the hero between them on that line.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 14 to 19: attacks, jumps, hurts and their effects, hurt texts, potions and skills.</summary>
public class FightDisplayTests : GameTest
{
	/// <summary>The hurt action the server names; the enum does not name it.</summary>
	const ActionParamEnum HurtAction = (ActionParamEnum)2;

	public FightDisplayTests()
	{
		Monsters(Monster("m1", 3, 0), Monster("m2", -3, 0));
	}

	static void Attack(string attacker, string target, ActionParamEnum action, int heroIndex = -1) =>
		Raise(GameEventType.GAME_NOTIFY_UPDATE_ATTACK_EVENT, new NotifyUpdateAttackMsg { attackerID = attacker, targetID = target, attackerAction = action, heroIndex = heroIndex });

	/// <summary>
	/// Builds a hurt notice from hero01 at 0.9 hp with freezetimerOrDistance 2. Knockback reads it
	/// as a distance (m1 moves from x 3 to x 5), and the effects read it as a time (still shown at
	/// 1.5 s, gone by 2.1 s). An empty effects array is sent as null.
	/// </summary>
	static void Hurt(string target, int number, int effectID = 0, float hpPercent = 0.5f, string attacker = "hero01", params HurtInfo.HurtEffectType[] effects) =>
		Raise(GameEventType.GAME_NOTIFY_UPDATE_HURT_EVENT, new NotifyUpdateHurtMsg
		{
			mHurtedInfo = new HurtInfo { npcID = target, actionID = HurtAction, hurtNumber = number, hpPercent = hpPercent, hurtEffects = effects.Length > 0 ? effects : null },
			mAttackInfo = new AttackerInfo { npcID = attacker, hpPercent = 0.9f },
			hurtEffectInfo = new HurtEffectInfo { effectID = effectID, freezetimerOrDistance = 2 },
		});

	[Fact]
	public void AttackerFacesItsTargetAndPlaysItsAttack()
	{
		Attack("m1", "hero01", ActionParamEnum.Mode_Attack + 2);
		Attack("ghost", "hero01", ActionParamEnum.Mode_Attack + 1);
		Attack("m1", "ghost", ActionParamEnum.Mode_Attack + 1);
		// An id that is present but maps to null, as for a model still loading, is answered like
		// an unknown id, with "cwb loading".
		controller.netPlayerDic.Add("loading", null);
		Attack("loading", "hero01", ActionParamEnum.Mode_Attack + 1);

		Monster m1 = controller.monsterDic["m1"];
		Assert.Equal((int)ActionParamEnum.Mode_Attack + 2, Action(m1));
		Assert.Equal(-1f, m1.transform.forward.x, 3);
		Assert.Null(m1.currentSkillID);
		Assert.Equal(new[] { "cwb ghost", "cwb ghost", "cwb loading" }, Sent());
	}

	[Fact]
	public void HeroCyclesItsAttacksAndDoesNotShowAttacksOnATeammate()
	{
		List<int> actions = new List<int>();
		// Given IDLE, the hero picks its own attack, cycling 11, 12, 13 and back to 11 on the
		// fourth call.
		for (int i = 0; i < 4; i++)
		{
			Attack("hero01", "m1", ActionParamEnum.IDLE, heroIndex: 0);
			actions.Add(Action(Hero));
		}
		Assert.Equal(new[] { 11, 12, 13, 11 }, actions);
		Assert.Equal("warrior_attack", Hero.currentSkillID);
		Assert.Equal(1f, Hero.transform.forward.x, 3);

		Players(Player("mate", 0, 4));
		Teammate("mate");
		// An attack on a teammate changes neither the action, still 11, nor the attack target,
		// which stays m1.
		Attack("hero01", "mate", ActionParamEnum.IDLE, heroIndex: 0);
		Assert.Equal(11, Action(Hero));
		Assert.Same(controller.monsterDic["m1"].transform, Hero.mAttackTarget);
	}

	[Fact]
	public void JumpIsPlayed()
	{
		Raise(GameEventType.GAME_NOTIFY_JUMP_EVENT, new NotifyUpdateAttackMsg { attackerID = "m2", attackerAction = ActionParamEnum.Mode_Attack + 3 });
		Raise(GameEventType.GAME_NOTIFY_JUMP_EVENT, new NotifyUpdateAttackMsg { attackerID = "ghost", attackerAction = ActionParamEnum.Mode_Attack + 3 });

		Assert.Equal((int)ActionParamEnum.Mode_Attack + 3, Action(controller.monsterDic["m2"]));
		Assert.Equal(new[] { "cwb ghost" }, Sent());
	}

	[Fact]
	public void HurtShowsActionNumberTextsAndBothHpValues()
	{
		Monster m1 = controller.monsterDic["m1"];
		// Effect 99 has no text. The cuts asserted below are the crit and dodge texts at indexes 1
		// and 2, then a cut with no text at index 0 that holds the number 120 at scale 1.5.
		Hurt("m1", 120, 0, 0.5f, "hero01", HurtInfo.HurtEffectType.HURT_DOUBLE_HIT, HurtInfo.HurtEffectType.HURT_SHANBI, (HurtInfo.HurtEffectType)99);

		Assert.Equal((int)HurtAction, Action(m1));
		Assert.True(m1.isDamage);
		Assert.True(ShowsEffect(m1, "dropblood"));
		List<ViewUtil.CutBloodNumber> cuts = Raised<ViewUtil.CutBloodNumber>(GameEventType.GAME_SHOW_CUT_BLOOD_NUMBER_EVENT);
		Assert.Equal(new[] { "暴击", "闪避", null }, cuts.Select(c => c.text));
		Assert.Equal(new[] { 1, 2, 0 }, cuts.Select(c => c.index));
		Assert.Equal(120, cuts[2].number);
		Assert.Equal(1.5f, cuts[2].scale);
		Assert.Equal((Color)new Color32(251, 232, 118, 255), cuts[0].startColor);
		foreach (GameEventType type in new[] { GameEventType.GAME_REFRESH_OTHER_PLAYER_HP_EVENT, GameEventType.GAME_REFRESH_TARGET_HP_EVENT })
		{
			Dictionary<string, float> hp = Assert.Single(Raised<Dictionary<string, float>>(type));
			Assert.Equal(0.5f, hp["m1"]);
			Assert.Equal(0.9f, hp["hero01"]);
		}

		Frames(0.6f);
		Assert.False(m1.isDamage);
	}

	[Theory]
	[InlineData(2, "yunxuan", "眩晕", false)]
	[InlineData(3, "bingdong", "冰冻", false)]
	[InlineData(4, "attakerspeed", "攻击加速", true)]
	[InlineData(5, "addmovespeed", "移动加速", true)]
	[InlineData(6, "choas", "混乱", false)]
	[InlineData(7, "poisoning", "中毒", false)]
	[InlineData(8, "frozendamage", "冻伤", false)]
	public void HurtEffectShowsItsTextAndItsEffectForItsTime(int effectID, string effect, string text, bool onAttacker)
	{
		Monster m1 = controller.monsterDic["m1"];
		// Effects 4 and 5 are shown on the attacker, here the hero; the rest are shown on m1.
		AbstractNpc bearer = onAttacker ? Hero : m1;
		Hurt("m1", 0, effectID);

		Assert.Equal(text, Assert.Single(Texts()));
		Assert.Same(bearer.transform, Raised<ViewUtil.CutBloodNumber>(GameEventType.GAME_SHOW_CUT_BLOOD_NUMBER_EVENT)[0].target);
		Assert.True(ShowsEffect(bearer, effect));
		// Effects 2 and 3 leave m1 at IDLE instead of playing the hurt action.
		Assert.Equal(effectID <= 3 ? (int)ActionParamEnum.IDLE : (int)HurtAction, Action(m1));
		Assert.Equal(effectID == 4 ? 2 : 1, bearer.attakerSpeed);
		Frames(1.5f);
		Assert.True(ShowsEffect(bearer, effect));
		// Only effect 6 moves m1 from its start within those 1.5 s.
		Assert.Equal(effectID == 6, Vector3.Distance(m1.transform.position, new Vector3(3, 0, 0)) > 0.01f);
		Frames(0.6f);
		Assert.False(ShowsEffect(bearer, effect));

		// An unknown target with an unknown attacker must pass without throwing; nothing is
		// asserted about it.
		Hurt("ghost", 0, effectID, attacker: "nobody");
	}

	[Fact]
	public void KnockbackMovesTheTargetAwayFromTheAttackerUnlessItHasNoHpLeft()
	{
		Hurt("m1", 50, 1);
		// Effect 1 pushes m1 2 units away from the hero, from x 3 to x 5, before any frame has
		// run.
		AssertAt(new Vector3(5, 0, 0), controller.monsterDic["m1"]);

		Hurt("m2", 50, 1, hpPercent: 0);
		AssertAt(new Vector3(-3, 0, 0), controller.monsterDic["m2"]);
	}

	[Fact]
	public void HurtTextCarriesItsNumber()
	{
		HurtInfo.HurtEffectType[] effects = { (HurtInfo.HurtEffectType)99, HurtInfo.HurtEffectType.HURT_DOUBLE_HIT };
		// Effect 99 adds nothing, so the single cut joins the crit text with cutBloodValue into
		// "暴击120", at index 2.
		Raise(GameEventType.GAME_SHOW_OTHER_HURTEFFECT_EVENT, new NotifyMonsterHpMsg { monsterID = "m1", cutBloodHurtEffect = new CutBloodHurtEffect { hurtEffects = effects, cutBloodValue = "120" } });

		ViewUtil.CutBloodNumber cut = Assert.Single(Raised<ViewUtil.CutBloodNumber>(GameEventType.GAME_SHOW_CUT_BLOOD_NUMBER_EVENT));
		Assert.Equal("暴击120", cut.text);
		Assert.Equal(2, cut.index);
	}

	[Fact]
	public void PotionShowsTheRecoverEffectOnTheDrinkerAndABuffOnTheHero()
	{
		// The drink effect goes on the drinker named by attackerID. The eat-buff event carries no
		// data and lands on the hero.
		Raise(GameEventType.GAME_PLAY_DRINK_ACTION_EVENT, new NotifyUpdateUseBuffMsg { attackerID = "m2" });
		Assert.True(ShowsEffect(controller.monsterDic["m2"], "recover"));
		Assert.False(ShowsEffect(Hero, "recover"));

		Raise(GameEventType.GAME_SHOW_EAT_BUFF_EFFECT_EVENT, null);
		Assert.True(ShowsEffect(Hero, "recover"));
	}

	[Fact]
	public void SkillIsPlayedAtItsTarget()
	{
		Raise(GameEventType.GAME_PLAY_SKILL_EVENT, new NotifyUpdateUseSkillMsg { attackerID = "hero01", targetID = "m2", skillID = "fireball", actionID = ActionParamEnum.Mode_Attack + 3 });

		Assert.Equal((int)ActionParamEnum.Mode_Attack + 3, Action(Hero));
		Assert.Equal("fireball", Hero.currentSkillID);
		Assert.Same(controller.monsterDic["m2"].transform, Hero.mAttackTarget);
		Assert.Equal(-1f, Hero.transform.forward.x, 3);
	}
}
