/// <summary>
/// 动画参数 ActionParam 的值
/// </summary>
public enum ActionParamEnum
{
	IDLE = 0,

	DIE = 1,

	/// <summary>
	/// 攻击动作是 Mode_Attack + 1, 2, 3
	/// </summary>
	Mode_Attack = 10,
}
