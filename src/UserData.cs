/// <summary>
/// 登录的主角数据
/// </summary>
public class UserData
{
	private static UserData instance;

	public static UserData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new UserData();
			}
			return instance;
		}
	}

	public CityPlayer myPlayer;

	public string UserUniqueID;

	public int Level;

	/// <summary>
	/// 当前所在的关卡, 1 是新手村
	/// </summary>
	public int CurrentGameLevel;

	public float CurrentHP;

	/// <summary>
	/// 最后按下的快捷键
	/// </summary>
	public OperateInfo currentQuickKey;
}
