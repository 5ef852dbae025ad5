/// <summary>
/// 受击者
/// </summary>
public class HurtInfo
{
	/// <summary>
	/// Member order gives the numbers, 0 for HURT_DOUBLE_HIT up to 12 for HURT_FROZENDAMAGE.
	/// </summary>
	public enum HurtEffectType
	{
		HURT_DOUBLE_HIT,		//暴击
		HURT_HUOMIANBAOJI,		//豁免暴击
		HURT_MIANYI,			//免疫伤害
		HURT_HURT_JIANMIAN,		//伤害减免
		HURT_NOT_HIT,			//未命中
		HURT_SLOW,				//减速
		HURT_XUANYUN,			//眩晕
		HURT_ZHAOJIA,			//招架
		HURT_SHANBI,			//闪避
		HURT_HURT_BINGDONG,		//冰冻
		HURT_HURT_HUNLUAN,		//混乱
		HURT_POISONING,			//中毒
		HURT_FROZENDAMAGE,		//冻伤
	}

	public string npcID;

	/// <summary>
	/// 受击动作
	/// </summary>
	public ActionParamEnum actionID;

	public HurtEffectType[] hurtEffects;

	public int hurtNumber;

	public float hpPercent;
}
