/*
 * Checks how the controller builds, moves, removes and sweeps monsters and pets. Each test seeds
 * data with the Monsters and Players helpers or raises a game event, then reads monsterDic,
 * monsterFollowDic and netPlayerDic along with the events raised back. Ordinary monsters land in
 * monsterDic, while pets whose follow id names the hero or a listed player land in
 * monsterFollowDic. Several tests plant null entries straight into those dictionaries to check
 * that handlers skip or drop them without touching a model.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 6 to 9, 11, 12 and the pets' half of 27: monsters and pets.</summary>
public class MonsterTests : GameTest
{
	/// <summary>
	/// Maps each raised head label from NPC id to name. ToDictionary throws on a repeated id, so
	/// any test that reads it also asserts that each id was labelled only once.
	/// </summary>
	Dictionary<string, string> Labels() => Raised<MonsterHeadInfo>(GameEventType.GAME_TOP_NAME_CREATE_EVENT).ToDictionary(h => h.NpcID, h => h.Name);

	[Fact]
	public void MonstersAppearTaggedLabelledAndReinitialised()
	{
		MonsterInfo boss = Monster("boss", 6, 6);
		boss.monsterGradeType = 99;
		MonsterInfo emptyFollow = Monster("m3", -4, 0, followId: "");
		Monsters(Monster("m1", 3, 1), Monster("guard", 8, 0, key: "CityGuardNPC"), Monster("nomodel", 1, 1, key: "NoSuchModel"), boss, emptyFollow);

		// nomodel, whose model key is NoSuchModel, is left out. m3 appears among the ordinary
		// monsters, and no pets are created.
		Assert.Equal(new[] { "boss", "guard", "m1", "m3" }, controller.monsterDic.Keys.Order());
		Assert.Empty(controller.monsterFollowDic);
		Monster m1 = controller.monsterDic["m1"];
		AssertAt(new Vector3(3, 0, 1), m1);
		Assert.Equal("EnemyTag", m1.tag);
		// The model key decides the tag: the CityGuardNPC model is tagged CityNpc, and the others
		// are tagged EnemyTag.
		Assert.Equal("CityNpc", controller.monsterDic["guard"].tag);
		Assert.Equal("怪m1", Labels()["m1"]);
		// Of the five monsters, only boss, with monsterGradeType 99, raises a follow-state event.
		Assert.Equal("boss", Assert.Single(Raised<FollowStateInfo>(GameEventType.GAME_TOP_NPC_STATE_CREATE_EVENT)).uniqueID);

		// Sending m1 again with a new level must keep the same Monster object and only swap in the
		// new info.
		MonsterInfo again = Monster("m1", 3, 1, lv: "11");
		Monsters(again);
		Assert.Same(m1, controller.monsterDic["m1"]);
		Assert.Same(again, m1.monsterInfo);
	}

	[Fact]
	public void PetsOfTheHeroAndOfKnownPlayersAppearLabelledAsPets()
	{
		Players(Player("p1", 5, 0));
		// hero01 is the hero's id and p1 is a listed player, so only the stray pet, whose owner is
		// neither, is not created.
		Monsters(Monster("myPet", 9, 9, followId: "hero01"), Monster("hisPet", 9, 9, followId: "p1"), Monster("stray", 9, 9, followId: "nobody"));

		Assert.Equal(new[] { "hisPet", "myPet" }, controller.monsterFollowDic.Keys.Order());
		Assert.Empty(controller.monsterDic);
		// Each pet starts at its owner's position rather than its own (9, 0, 9).
		AssertAt(Hero.transform.position, controller.monsterFollowDic["myPet"]);
		AssertAt(new Vector3(5, 0, 0), controller.monsterFollowDic["hisPet"]);
		Assert.Equal("我的宠物", Labels()["myPet"]);
		Assert.Equal("玩家p1的宠物", Labels()["hisPet"]);
		Assert.Same(controller.monsterFollowDic["myPet"].transform, Assert.Single(Raised<Transform>(GameEventType.GAME_SHOW_FOLLOW_ICON_EVENT)));

		// Null entries are planted under the ids. An id that already holds null stays null when it
		// arrives again.
		controller.monsterFollowDic.Add("loadingPet", null);
		controller.netPlayerDic.Add("loading", null);
		// petOfLoading is sent twice, so the Labels lookup below would throw if it had been
		// labelled twice.
		Monsters(Monster("loadingPet", 9, 9, followId: "hero01"), Monster("petOfLoading", 7, 7, followId: "loading"), Monster("petOfLoading", 7, 7, followId: "loading"));
		Assert.Null(controller.monsterFollowDic["loadingPet"]);
		// With its owner's entry null, the pet is placed at its own (7, 0, 7) and gets the plain
		// monster label.
		AssertAt(new Vector3(7, 0, 7), controller.monsterFollowDic["petOfLoading"]);
		Assert.Equal("怪petOfLoading", Labels()["petOfLoading"]);
	}

	[Fact]
	public void MonsterIsBorn()
	{
		// A born notice adds a single monster just as the bulk list does.
		Raise(GameEventType.NOTIFY_NEW_MONSTER_BORN_EVENT, new NotifyMonsterBornMsg { newMonster = Monster("m1", 4, 4) });

		AssertAt(new Vector3(4, 0, 4), controller.monsterDic["m1"]);
		Assert.Equal("怪m1", Labels()["m1"]);
	}

	[Fact]
	public void MonstersAndPetsWalkWhereTheyAreSentAndAnUnknownOneIsAskedFor()
	{
		Monsters(Monster("m1", 3, 0), Monster("pet", 0, 0, followId: "hero01"));

		Raise(GameEventType.NOTIFY_MONSTER_MOVE_EVENT, new NotifyMonsterMoveMsg { MonsterID = "m1", TargetPos = new Vector3(3, 0, 6) });
		Raise(GameEventType.NOTIFY_MONSTER_MOVE_EVENT, new NotifyMonsterMoveMsg { MonsterID = "pet", TargetPos = new Vector3(-6, 0, 0) });
		// ghost is unknown, so the only outgoing message is a request naming it.
		Raise(GameEventType.NOTIFY_MONSTER_MOVE_EVENT, new NotifyMonsterMoveMsg { MonsterID = "ghost", TargetPos = new Vector3(1, 0, 1) });
		Frames(3);

		// After three frames m1 has moved from (3, 0, 0) towards (3, 0, 6) and is expected one
		// unit short, at (3, 0, 5).
		AssertAt(new Vector3(3, 0, 5), controller.monsterDic["m1"]);
		AssertAt(new Vector3(-5, 0, 0), controller.monsterFollowDic["pet"]);
		Assert.Equal(new[] { "cwb ghost" }, Sent());
	}

	[Fact]
	public void MonstersAndPetsDie()
	{
		Players(Player("p1", 5, 0));
		Monsters(Monster("m1", 3, 0), Monster("myPet", 0, 0, followId: "hero01"), Monster("hisPet", 0, 0, followId: "p1"));
		Monster m1 = controller.monsterDic["m1"], myPet = controller.monsterFollowDic["myPet"];

		controller.monsterDic.Add("loading", null);
		controller.monsterFollowDic.Add("loadingPet", null);
		// Removing m1 plays DIE and stops its nav agent. The null entries are removed without
		// error.
		Raise(GameEventType.NOTIFY_SCENE_MONSTER_REMOVE_EVENT, "m1");
		Raise(GameEventType.NOTIFY_SCENE_MONSTER_REMOVE_EVENT, "loading");
		Raise(GameEventType.NOTIFY_SCENE_MONSTER_REMOVE_EVENT, "loadingPet");
		Assert.Empty(controller.monsterDic);
		Assert.Equal((int)ActionParamEnum.DIE, Action(m1));
		Assert.True(m1.navAgent.isStopped);

		// Only the hero's own pet hides the follow icon; removing another player's pet raises
		// nothing.
		Raise(GameEventType.NOTIFY_SCENE_MONSTER_REMOVE_EVENT, "hisPet");
		Assert.Empty(Raised<object>(GameEventType.GAME_HIDDEN_FOLLOW_ICON_EVENT));
		Raise(GameEventType.NOTIFY_SCENE_MONSTER_REMOVE_EVENT, "myPet");
		Assert.Empty(controller.monsterFollowDic);
		Assert.Equal((int)ActionParamEnum.DIE, Action(myPet));
		Assert.Single(Raised<object>(GameEventType.GAME_HIDDEN_FOLLOW_ICON_EVENT));
	}

	[Fact]
	public void CoinPickingPetAppearsBesideTheHeroAndFollowsIt()
	{
		Raise(GameEventType.NOTIFY_CREATE_MyPickMoneyMonster_EVENT, null);

		// The coin pet is found by its object name, placed at (2, 0, -2) and labelled under id
		// 0000.
		MyPickMoneyMonster pet = Scene.Objects.Single(go => go.name == "MyPickMoneyMonster").GetComponent<MyPickMoneyMonster>();
		AssertAt(new Vector3(2, 0, -2), pet);
		Assert.Equal("我的捡金币小能手", Labels()["0000"]);
		Assert.Same(pet.transform, Assert.Single(Raised<Transform>(GameEventType.GAME_SHOW_FOLLOW_ICON_EVENT)));

		// After the hero jumps to (20, 0, 0), eight frames bring the pet back to about two units
		// from the hero.
		Hero.transform.position = new Vector3(20, 0, 0);
		Frames(8);
		Assert.InRange(Vector3.Distance(pet.transform.position, Hero.transform.position), 1.9f, 2.1f);
	}

	[Fact]
	public void TargetsThatAreNotThereAreRemoved()
	{
		Players(Player("p1", 5, 0));
		Monsters(Monster("m1", 3, 0), Monster("pet", 0, 0, followId: "hero01"));
		Monster m1 = controller.monsterDic["m1"];

		// After Loading(), each id is reported missing in turn, including ids never added. All
		// three dictionaries end empty, and m1 is destroyed rather than pooled, since Assert.False
		// on a Unity object checks for destruction.
		Loading();
		foreach (string id in new[] { "m1", "pet", "p1", "nobody", "loading", "loadingPet", "loadingPlayer" })
		{
			Raise(GameEventType.GAME_REMOVE_SCENE_NOHAVE_OTHERS, new RetNormalAttackMsg { otherID = id });
		}

		Assert.Empty(controller.monsterDic);
		Assert.Empty(controller.monsterFollowDic);
		Assert.Empty(controller.netPlayerDic);
		Assert.False(m1);
	}

	[Fact]
	public void EveryTenSecondsPetsWhoseOwnerIsGoneArePooled()
	{
		Players(Player("p1", 5, 0));
		Monsters(Monster("myPet", 0, 0, followId: "hero01"), Monster("hisPet", 0, 0, followId: "p1"));
		Monster hisPet = controller.monsterFollowDic["hisPet"];
		// Dropping p1 leaves hisPet without an owner. After 10.5 the sweep has deactivated that
		// pet and removed its entry, while the hero's pet and the null entry stay.
		Raise(GameEventType.NOTIFY_REMOVE_NPC_FROM_DIC_EVENT, "p1");
		controller.monsterFollowDic.Add("loadingPet", null);

		Frames(10.5f);
		Assert.Equal(new[] { "loadingPet", "myPet" }, controller.monsterFollowDic.Keys.Order());
		Assert.False(hisPet.gameObject.activeSelf);
	}
}
