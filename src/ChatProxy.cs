/*
 * Holds the private chat entries in a list; it has no methods.
 */
using System.Collections.Generic;

/// <summary>
/// 私聊好友列表
/// </summary>
public class ChatProxy
{
	public List<PrivateChatInfo> wholePrivateChatList = new List<PrivateChatInfo>();
}
