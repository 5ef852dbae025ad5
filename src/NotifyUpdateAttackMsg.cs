/// <summary>
/// 攻击或跳跃动作
/// </summary>
public class NotifyUpdateAttackMsg
{
	public string attackerID;

	public string targetID;

	/// <summary>
	/// 攻击者的英雄编号, 怪物是 -1
	/// </summary>
	public int heroIndex;

	public ActionParamEnum attackerAction;
}
