/// <summary>
/// 喝药
/// </summary>
public class NotifyUpdateUseBuffMsg
{
	public string attackerID;
}
