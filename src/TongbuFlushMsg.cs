/*
 * List of players in view, sent with the player-enter event.
 */
using System.Collections.Generic;

/// <summary>
/// 同步视野里的玩家
/// </summary>
public class TongbuFlushMsg
{
	public List<OtherPlayerData> otherPlayerDataList = new List<OtherPlayerData>();
}
