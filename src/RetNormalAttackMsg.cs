/// <summary>
/// 攻击的目标已不在场景
/// </summary>
public class RetNormalAttackMsg
{
	public string otherID;
}
