/// <summary>
/// 技能效果: 1击退 2眩晕 3冰冻 4攻击加速 5移动加速 6混乱 7中毒 8冻伤
/// </summary>
public class HurtEffectInfo
{
	public int effectID;

	/// <summary>
	/// 击退是距离, 其他是秒数
	/// </summary>
	public float freezetimerOrDistance;
}
