/// <summary>
/// 网络消息的编号
/// </summary>
public enum NetMessageType
{
	/// <summary>
	/// 近战怪物可以攻击
	/// </summary>
	NOTIFY_NEAR_CAN_ATTACK_ID,

	/// <summary>
	/// 远程怪物可以攻击
	/// </summary>
	NOTIFY_FAR_CAN_ATTACK_ID,
}
