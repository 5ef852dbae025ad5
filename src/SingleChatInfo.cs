/// <summary>
/// 一条聊天
/// </summary>
public class SingleChatInfo
{
	/// <summary>
	/// 系统消息显示的名字
	/// </summary>
	public static string systemNametext = "系统";
}
