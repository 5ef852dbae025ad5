/// <summary>
/// 聊天名字的类型
/// </summary>
public enum ChatNameType
{
	systemName,
}
