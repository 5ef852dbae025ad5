/*
 * List of players whose new positions come with the move event.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家移动
/// </summary>
public class NotifyNetPlayerMsg
{
	public List<OtherPlayerData> otherPlayerDataList = new List<OtherPlayerData>();
}
