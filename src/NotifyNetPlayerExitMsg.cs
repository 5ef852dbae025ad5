/// <summary>
/// 玩家离开
/// </summary>
public class NotifyNetPlayerExitMsg
{
	public string exitAccount;
}
