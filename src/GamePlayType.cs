using UnityEngine;


/// <summary>
/// The values start at 1, so default(GamePlayType), which is 0, is not a named member.
/// </summary>
public enum GamePlayType 
{
	GAME_NORMAL_TYPE = 1,							//普通难度

	GAME_NIGHTMARE_TYPE = 2,						//困难难度

	GAME_HELL_TYPE = 3,							//地狱难度
}
