/// <summary>
/// 一次伤害: 受击者, 攻击者和技能效果
/// </summary>
public class NotifyUpdateHurtMsg
{
	public HurtInfo mHurtedInfo;

	public AttackerInfo mAttackInfo;

	public HurtEffectInfo hurtEffectInfo;
}
