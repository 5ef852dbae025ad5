/*
 * Data for one other player, carried in the lists of the enter and move messages.
 */
using UnityEngine;

/// <summary>
/// 其他玩家的数据
/// </summary>
public class OtherPlayerData
{
	public string playerID;

	public string userName;

	public float blood;

	public Vector3 position;

	public int heroIndex;

	public string level;

	/// <summary>
	/// 是否显示队伍标识
	/// </summary>
	public bool teamState;

	public int CurrentGameLevel;
}
