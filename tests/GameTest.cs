using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene, with a fresh game-server stand-in, and the game started as
/// the example starts it. It records every game event raised.
/// </summary>
public abstract class GameTest : IGameEvent, IDisposable
{
	protected readonly GameServer server = new GameServer();
	protected readonly OtherNpcController controller;
	readonly List<KeyValuePair<GameEventType, object>> raised = new List<KeyValuePair<GameEventType, object>>();

	protected GameTest()
	{
		// ToArray is needed because Destroy removes each object from Scene.objects while the loop
		// runs; children are destroyed along with their parents.
		foreach (GameObject go in Scene.Objects.ToArray())
		{
			UnityEngine.Object.Destroy(go);
		}
		ProxyManager.Instance.RetrieveProxy<TeamProxy>().teamInfoList.Clear();
		ProxyManager.Instance.RetrieveProxy<ChatProxy>().wholePrivateChatList.Clear();
		UserData.Instance.currentQuickKey = null;
		server.Start();
		controller = Program.StartGame("127.0.0.1", server.Port);
		EventCenter.AddListener(this);
	}

	public string Name => "test";

	public bool HandleEvent(GameEventType eventtype, object data)
	{
		raised.Add(new KeyValuePair<GameEventType, object>(eventtype, data));
		return false;
	}

	public void Dispose()
	{
		EventCenter.RemoveListener(this);
		server.Stop();
	}

	protected static CityPlayer Hero => UserData.Instance.myPlayer;

	protected static void Raise(GameEventType type, object data) => EventCenter.HandleGameEvent(type, data);

	/// <summary>
	/// Casts each recorded value to T, so asking for the wrong type throws.
	/// </summary>
	protected List<T> Raised<T>(GameEventType type) => raised.Where(e => e.Key == type).Select(e => (T)e.Value).ToList();

	protected List<string> Texts() => Raised<ViewUtil.CutBloodNumber>(GameEventType.GAME_SHOW_CUT_BLOOD_NUMBER_EVENT).Select(c => c.text).ToList();

	protected List<string> Tips() => Raised<string>(GameEventType.GAME_SHOW_TIP_EVENT);

	protected static void Frames(float seconds)
	{
		// Rounds to whole 0.1 s frames: 0.6 gives 6 frames and 1.5 gives 15.
		for (int i = 0; i < Math.Round(seconds * 10); i++)
		{
			Scene.RunFrame(0.1f);
		}
	}

	int read;

	/// <summary>The lines the server got since the last call, read once a marker line has come through.</summary>
	protected List<string> Sent()
	{
		// The marker carries read, so each call's marker differs. For example, lines "mc m1" and
		// "#end0" give ["mc m1"] and set read to 2, and the next marker is "#end2".
		string marker = "#end" + read;
		NetManager.Instance.SendBusinessContent(marker);
		// Fails the test if the marker has not reached the server within 5 s.
		Assert.True(server.WaitFor(line => line == marker, 5000));
		List<string> lines = server.Lines;
		int end = lines.IndexOf(marker);
		List<string> sent = lines.GetRange(read, end - read).Where(line => !line.StartsWith("#end")).ToList();
		read = end + 1;
		return sent;
	}

	protected static MonsterInfo Monster(string id, float x, float z = 0, string followId = null, string key = "WolfMonster", MonsterType type = MonsterType.LOOKER, string lv = "10") =>
		new MonsterInfo { MonsterID = id, MonsterName = "怪" + id, ModelIDKey = key, followId = followId, MonPos = new Vector3(x, 0, z), LV = lv, type = type, monsterGradeType = 1 };

	protected static OtherPlayerData Player(string id, float x, float z = 0, float blood = 100) =>
		new OtherPlayerData { playerID = id, userName = "玩家" + id, blood = blood, position = new Vector3(x, 0, z), heroIndex = 1, level = "10", CurrentGameLevel = 2 };

	protected static void Monsters(params MonsterInfo[] monsters)
	{
		MonsterMsg msg = new MonsterMsg();
		msg.SMonsterList.AddRange(monsters);
		Raise(GameEventType.GAME_CITY_REFRESH_MONSTERS_EVENT, msg);
	}

	protected static void Players(params OtherPlayerData[] players)
	{
		TongbuFlushMsg msg = new TongbuFlushMsg();
		msg.otherPlayerDataList.AddRange(players);
		Raise(GameEventType.GAME_NOTIFY_NETPLAYER_ENTER_EVENT, msg);
	}

	/// <summary>A monster, a pet and a player whose models are still loading: their entries are null.</summary>
	protected void Loading()
	{
		// The entries are added straight to the dictionaries, without going through the refresh
		// events.
		controller.monsterDic.Add("loading", null);
		controller.monsterFollowDic.Add("loadingPet", null);
		controller.netPlayerDic.Add("loadingPlayer", null);
	}

	protected static void Teammate(string id) =>
		ProxyManager.Instance.RetrieveProxy<TeamProxy>().teamInfoList.Add(new TeamInfo { teamMateID = id, teamId = "t1" });

	protected static int Action(Component npc) => npc.GetComponent<Animator>().GetInteger("ActionParam");

	protected static bool ShowsEffect(Component target, string name) =>
		Scene.Objects.Any(go => go.name == "Effect/" + name && go.transform.parent == target.transform && go.activeSelf);

	protected static void AssertAt(Vector3 expected, Component npc, float within = 0.01f) =>
		Assert.True(Vector3.Distance(expected, npc.transform.position) <= within, $"{npc.name} at {npc.transform.position}, not {expected}");
}
