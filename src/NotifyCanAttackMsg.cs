/// <summary>
/// 怪物可以攻击目标, MsgID 说明是近战还是远程
/// </summary>
public class NotifyCanAttackMsg : IMsg
{
	/// <summary>
	/// MsgID is fixed here; the near or far attack id tells melee from ranged.
	/// </summary>
	public NotifyCanAttackMsg(NetMessageType msgID)
	{
		MsgID = msgID;
	}

	public NetMessageType MsgID { get; private set; }

	public bool Succeed { get; set; }

	public string RetDesc { get; set; }

	public string attackerID;

	public string targetId;
}
