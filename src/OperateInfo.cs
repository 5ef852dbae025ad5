/// <summary>
/// 一个快捷键
/// </summary>
public class OperateInfo
{
	public enum QuickKeyType
	{
		NORMAL_KEY,
		SKILL_KEY,
		YAO_KEY,
	}

	public QuickKeyType keyType;

	/// <summary>
	/// 药品的序号
	/// </summary>
	public string Index;

	/// <summary>
	/// 技能id
	/// </summary>
	public string keyID;

	/// <summary>
	/// 发给服务器的命令
	/// </summary>
	public string operateCommand;
}
