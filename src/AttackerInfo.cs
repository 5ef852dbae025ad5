/// <summary>
/// 攻击者
/// </summary>
public class AttackerInfo
{
	/// <summary>
	/// Member order gives the numbers, 0 to 9; add new members at the end if the numbers are stored
	/// or sent.
	/// </summary>
	public enum AttackEffectType
	{
		ATTACK_ADD_EXTRA_ATTACK,	//附加攻击
		ATTACK_GET_BLOOD,			//吸血
		ATTACK_GET_LAN,				//吸蓝
		ATTACK_SKILL_HANBINGLINGYU,	//寒冰领域
		ATTACK_GET_LIVE,			//偷取生命
		ATTACK_GET_POWER,			//偷取法力
		ATTACK_ONE_ATACK,			//致命一击
		ATTACK_YASUI_DAMAGE,		//压碎打击
		ATTACK_QUICK_ATTACK,		//攻击加速
		ATTACK_QUICK_MOVE,			//移动加速
	}

	public string npcID;

	public float hpPercent;

	public AttackEffectType[] attackTypes;
}
