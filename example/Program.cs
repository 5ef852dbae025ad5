using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part, which Unity and the scene do in the game: connect to the server, load the hero,
/// put OtherNpcController into the scene, raise a few game events and run frames.
/// </summary>
public static class Program
{
	/// <summary>
	/// Connects NetManager to the server at host:port, loads the first hero of the config as the
	/// logged-in player and puts the controller on a GameObject, as the scene would.
	/// </summary>
	public static OtherNpcController StartGame(string host, int port)
	{
		NetManager.Instance.Connect(host, port);
		UserData user = UserData.Instance;
		user.UserUniqueID = "hero01";
		user.Level = 10;
		user.CurrentGameLevel = 2;
		user.CurrentHP = 100;
		ModelManager.Instance.AsynLoadModel(DataManager.Instance.RetrivePlayerHeroInfo(0).CityModelPath, delegate (GameObject model)
		{
			model.tag = "Player";
			model.name = "主角";
			user.myPlayer = model.AddComponent<CityPlayer>();
			user.myPlayer.NpcID = user.UserUniqueID;
		});
		return new GameObject("OtherNpcController").AddComponent<OtherNpcController>();
	}

	public static void Main(string[] args)
	{
		GameServer server = new GameServer();
		server.Start();
		OtherNpcController controller = StartGame("127.0.0.1", server.Port);

		MonsterMsg monsters = new MonsterMsg();
		monsters.SMonsterList.Add(new MonsterInfo { MonsterID = "m1", MonsterName = "灰狼", ModelIDKey = "WolfMonster", MonPos = new Vector3(3, 0, 1), LV = "12", type = MonsterType.Beast, monsterGradeType = 1 });
		monsters.SMonsterList.Add(new MonsterInfo { MonsterID = "m2", MonsterName = "守城卫兵", ModelIDKey = "CityGuardNPC", MonPos = new Vector3(12, 0, -4), LV = "30", type = MonsterType.CW1, monsterGradeType = 1 });
		EventCenter.HandleGameEvent(GameEventType.GAME_CITY_REFRESH_MONSTERS_EVENT, monsters);

		TongbuFlushMsg players = new TongbuFlushMsg();
		players.otherPlayerDataList.Add(new OtherPlayerData { playerID = "p1", userName = "小明", blood = 80, position = new Vector3(-5, 0, 2), heroIndex = 1, level = "15", CurrentGameLevel = 2 });
		players.otherPlayerDataList.Add(new OtherPlayerData { playerID = "p2", userName = "小红", blood = 100, position = new Vector3(4, 0, -6), heroIndex = 2, level = "8", CurrentGameLevel = 2 });
		EventCenter.HandleGameEvent(GameEventType.GAME_NOTIFY_NETPLAYER_ENTER_EVENT, players);

		NotifyNetPlayerMsg move = new NotifyNetPlayerMsg();
		move.otherPlayerDataList.Add(new OtherPlayerData { playerID = "p1", userName = "小明", blood = 80, position = new Vector3(-2, 0, 2), heroIndex = 1, level = "15", CurrentGameLevel = 2 });
		EventCenter.HandleGameEvent(GameEventType.GAME_NOTIFY_NETPLAYER_MOVE_EVENT, move);

		for (int frame = 0; frame < 40; frame++)
		{
			Scene.RunFrame(0.1f);
		}
		server.WaitFor(line => line.StartsWith("mk "), 2000);

		Console.WriteLine("Players:");
		foreach (KeyValuePair<string, NetPlayer> player in controller.netPlayerDic)
		{
			Console.WriteLine("  {0} {1} at {2}", player.Key, player.Value.name, player.Value.transform.position);
		}
		Console.WriteLine("Monsters:");
		foreach (KeyValuePair<string, Monster> monster in controller.monsterDic)
		{
			Console.WriteLine("  {0} {1} ({2}) at {3}", monster.Key, monster.Value.monsterInfo.MonsterName, monster.Value.tag, monster.Value.transform.position);
		}
		Console.WriteLine("The server got:");
		foreach (string line in server.Lines)
		{
			Console.WriteLine("  " + line);
		}
		server.Stop();
	}
}
