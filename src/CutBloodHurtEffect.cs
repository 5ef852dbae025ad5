/// <summary>
/// 带数值的伤害效果飘字
/// </summary>
public class CutBloodHurtEffect
{
	public HurtInfo.HurtEffectType[] hurtEffects;

	/// <summary>
	/// 接在效果文字后面的数值
	/// </summary>
	public string cutBloodValue;
}
