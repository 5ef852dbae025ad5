/*
 * Checks how the controller tracks other players: entry from a list, movement and dropping by
 * distance, exit, removal by id, bulk clears, death and a periodic sweep. Each test seeds players
 * through the Players helper, raises a game event, then reads netPlayerDic, monsterFollowDic and
 * the events raised back. The tests tell destroyed objects, which Assert.False on the Unity object
 * catches, apart from pooled ones, which stay alive but inactive and can be reused for a new id.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 5, 10 and the players' half of 27: other players come, move, leave and die.</summary>
public class PlayerTests : GameTest
{
	/// <summary>
	/// Raises a single exit notice for the given account id.
	/// </summary>
	static void Exit(string id) => Raise(GameEventType.GAME_NOTIFY_NETPLAYER_EXIT_EVENT, new NotifyNetPlayerExitMsg { exitAccount = id });

	[Fact]
	public void PlayersEnterWithModelsLabelsAndOneFriendNotice()
	{
		// Listing p1 in the private chat list makes its entry raise one friend-online notice.
		// dead, with blood 0, is never added.
		ProxyManager.Instance.RetrieveProxy<ChatProxy>().wholePrivateChatList.Add(new PrivateChatInfo("p1", "玩家p1", "", ChatNameType.systemName));
		Players(Player("p1", 3, 4), Player("p2", -5, 0), Player("dead", 2, 2, blood: 0));

		Assert.Equal(new[] { "p1", "p2" }, controller.netPlayerDic.Keys);
		NetPlayer p1 = controller.netPlayerDic["p1"];
		Assert.Equal("NetPlayer", p1.tag);
		AssertAt(new Vector3(3, 0, 4), p1);
		// Head labels are raised in list order, one for each added player.
		Assert.Equal(new[] { "p1", "p2" }, Raised<MonsterHeadInfo>(GameEventType.GAME_TOP_NAME_CREATE_EVENT).Select(h => h.NpcID));
		PrivateChatInfo notice = Assert.Single(Raised<PrivateChatInfo>(GameEventType.GAME_REFRESH_PRCHAT_BUTTON_VIEW_EVENT));
		Assert.Equal("你的好友玩家p1上线了", notice.chatContent);

		// A repeat entry for p1 moves the existing object to (6, 0, 4) over two frames instead of
		// creating a new one.
		Players(Player("p1", 6, 4));
		Frames(2);
		AssertAt(new Vector3(6, 0, 4), p1);
		Assert.Same(p1, controller.netPlayerDic["p1"]);
	}

	[Fact]
	public void FriendWhoComesBackIntoViewIsShownAgainWithoutASecondNotice()
	{
		ProxyManager.Instance.RetrieveProxy<ChatProxy>().wholePrivateChatList.Add(new PrivateChatInfo("p1", "玩家p1", "", ChatNameType.systemName));
		Players(Player("p1", 3, 4));
		// Leaving and re-entering gives a live object at the new spot. The friend-online event
		// fires on both entries, but the chat notice fires only once.
		Exit("p1");
		Players(Player("p1", 5, 5));

		Assert.True(controller.netPlayerDic["p1"]);
		AssertAt(new Vector3(5, 0, 5), controller.netPlayerDic["p1"]);
		Assert.Single(Raised<PrivateChatInfo>(GameEventType.GAME_REFRESH_PRCHAT_BUTTON_VIEW_EVENT));
		Assert.Equal(2, Raised<string>(GameEventType.GAME_REFRESH_FRIEND_ONLINE_EVENT).Count);
	}

	[Fact]
	public void PlayersMoveAppearOrAreDroppedByDistance()
	{
		Players(Player("far", 25, 0), Player("p1", 3, 0), Player("p2", -3, 0));
		NetPlayer far = controller.netPlayerDic["far"];
		NotifyNetPlayerMsg msg = new NotifyNetPlayerMsg();
		// far moves from x 25 to x 24 and is destroyed. near, at z 10, is added, and away, at z
		// 20, is not.
		msg.otherPlayerDataList.AddRange(new[] { Player("far", 24, 0), Player("p1", 5, 0, blood: 40), Player("p2", -5, 0), Player("near", 0, 10), Player("away", 0, 20) });
		Raise(GameEventType.GAME_NOTIFY_NETPLAYER_MOVE_EVENT, msg);
		Frames(2);

		Assert.Equal(new[] { "near", "p1", "p2" }, controller.netPlayerDic.Keys.Order());
		Assert.False(far);
		AssertAt(new Vector3(5, 0, 0), controller.netPlayerDic["p1"]);
		AssertAt(new Vector3(-5, 0, 0), controller.netPlayerDic["p2"]);
		AssertAt(new Vector3(0, 0, 10), controller.netPlayerDic["near"]);
		// p1 keeps the very data object from the message, and its hp of 40 arrives in the second
		// hp refresh, at index 1.
		Assert.Same(msg.otherPlayerDataList[1], controller.netPlayerDic["p1"].otherData);
		Assert.Equal(40, Raised<Dictionary<string, float>>(GameEventType.GAME_REFRESH_OTHER_PLAYER_HP_EVENT)[1]["p1"]);
		// Team-tag refreshes go only to the three players already present, in message order.
		Assert.Equal(new[] { "far", "p1", "p2" }, Raised<OtherPlayerData>(GameEventType.GAME_NOTIFY_REFRESH_PLAYER_TEAMTAG_EVENT).Select(p => p.playerID));
	}

	[Fact]
	public void PlayerLeavesWithItsPet()
	{
		Players(Player("p1", 3, 0), Player("p2", -3, 0));
		Monsters(Monster("pet1", 3, 1, followId: "p1"));
		NetPlayer p1 = controller.netPlayerDic["p1"];
		Monster pet = controller.monsterFollowDic["pet1"];

		controller.monsterFollowDic.Add("loadingPet", null);
		controller.netPlayerDic.Add("loading", null);
		// Exiting p1 destroys both the player and its pet. The unknown id is ignored, and the null
		// player entry is removed, while the null pet entry stays.
		Exit("p1");
		Exit("nobody");
		Exit("loading");

		Assert.Equal(new[] { "p2" }, controller.netPlayerDic.Keys);
		Assert.Equal(new[] { "loadingPet" }, controller.monsterFollowDic.Keys);
		Assert.False(p1);
		Assert.False(pet);
	}

	[Fact]
	public void PlayerDroppedByIdAndWithItsModelPooled()
	{
		Players(Player("p1", 3, 0), Player("p2", -3, 0));
		Monsters(Monster("pet2", -3, 1, followId: "p2"));
		NetPlayer p1 = controller.netPlayerDic["p1"], p2 = controller.netPlayerDic["p2"];

		// Removal by id only forgets p1; its object stays active.
		Raise(GameEventType.NOTIFY_REMOVE_NPC_FROM_DIC_EVENT, "p1");
		Assert.Equal(new[] { "p2" }, controller.netPlayerDic.Keys);
		Assert.True(p1.gameObject.activeSelf);

		controller.netPlayerDic.Add("loading", null);
		// Removal by hot point forgets p2 and its pet and deactivates p2. p3 then reuses that same
		// object.
		Raise(GameEventType.NOTIFY_REMOVE_NPC_WHICH_USEHOTPOINT_EVENT, "loading");
		Raise(GameEventType.NOTIFY_REMOVE_NPC_WHICH_USEHOTPOINT_EVENT, "p2");
		Assert.Empty(controller.netPlayerDic);
		Assert.Empty(controller.monsterFollowDic);
		Assert.False(p2.gameObject.activeSelf);
		Players(Player("p3", 1, 1));
		Assert.Same(p2, controller.netPlayerDic["p3"]);
	}

	[Fact]
	public void ClearingEmptiesTheNamedLists()
	{
		Players(Player("p1", 3, 0));
		Monsters(Monster("m1", 2, 2), Monster("pet", 0, 1, followId: "hero01"));
		NetPlayer p1 = controller.netPlayerDic["p1"];
		Monster m1 = controller.monsterDic["m1"], pet = controller.monsterFollowDic["pet"];

		// Each clear empties only its own dictionary. Monsters and pets are deactivated, other
		// players are destroyed, and null entries are removed too.
		Raise(GameEventType.GAME_CLEAR_ALL_MONSTER_EVENT, null);
		Assert.Empty(controller.monsterDic);
		Assert.False(m1.gameObject.activeSelf);
		Assert.Single(controller.netPlayerDic);

		controller.netPlayerDic.Add("loading", null);
		Raise(GameEventType.GAME_CLEAR_ALL_OTHER_PLAYER_EVENT, null);
		Assert.Empty(controller.netPlayerDic);
		Assert.False(p1);

		Raise(GameEventType.GAME_CLEAR_ALL_FOLLOW_EVENT, null);
		Assert.Empty(controller.monsterFollowDic);
		Assert.False(pet.gameObject.activeSelf);

		Players(Player("p2", 3, 0));
		Monsters(Monster("m2", 2, 2));
		// The combined clear empties both the player and the monster dictionaries.
		Raise(GameEventType.GAME_CLEAR_ALL_NETPLAYER_OMONSTER_EVENT, null);
		Assert.Empty(controller.netPlayerDic);
		Assert.Empty(controller.monsterDic);
	}

	[Fact]
	public void DyingPlaysTheDieAction()
	{
		Players(Player("p1", 3, 0), Player("p2", -3, 0));

		// p1's death sets isDie and plays DIE, while nobody and the null entry are ignored. The
		// hero is untouched until its own id, hero01, is raised.
		Raise(GameEventType.GAME_PLAYER_DIED_EVENT, "p1");
		Raise(GameEventType.GAME_PLAYER_DIED_EVENT, "nobody");
		controller.netPlayerDic.Add("loading", null);
		Raise(GameEventType.GAME_PLAYER_DIED_EVENT, "loading");
		Assert.True(controller.netPlayerDic["p1"].isDie);
		Assert.Equal((int)ActionParamEnum.DIE, Action(controller.netPlayerDic["p1"]));
		Assert.False(controller.netPlayerDic["p2"].isDie);
		Assert.NotEqual((int)ActionParamEnum.DIE, Action(Hero));

		Raise(GameEventType.GAME_PLAYER_DIED_EVENT, "hero01");
		Assert.Equal((int)ActionParamEnum.DIE, Action(Hero));
	}

	[Fact]
	public void EveryTenSecondsPlayersFartherThanTwentyArePooled()
	{
		Players(Player("p1", 5, 0), Player("p2", 25, 0));
		NetPlayer p2 = controller.netPlayerDic["p2"];
		controller.netPlayerDic.Add("loading", null);

		// After 9.5 all three entries remain. One more step removes p2, at x 25, and deactivates
		// it, while p1, at x 5, and the null entry stay.
		Frames(9.5f);
		Assert.Equal(3, controller.netPlayerDic.Count);
		Frames(1);
		Assert.Equal(new[] { "loading", "p1" }, controller.netPlayerDic.Keys.Order());
		Assert.False(p2.gameObject.activeSelf);
	}
}
