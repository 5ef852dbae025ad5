/// <summary>
/// 一条私聊
/// </summary>
public class PrivateChatInfo
{
	public string otherPlayerID;

	public string chatName;

	public string chatContent;

	public ChatNameType nameType;

	/// <summary>
	/// Stores the four values as given; systemName is the only ChatNameType value.
	/// </summary>
	public PrivateChatInfo(string otherPlayerID, string chatName, string chatContent, ChatNameType nameType)
	{
		this.otherPlayerID = otherPlayerID;
		this.chatName = chatName;
		this.chatContent = chatContent;
		this.nameType = nameType;
	}
}
