/// <summary>
/// 技能配置
/// </summary>
public class SkillData
{
	public string skillID;

	public float attackRadius;

	/// <summary>
	/// 加在自己身上的技能
	/// </summary>
	public bool isBuffSkill;

	/// <summary>
	/// 是否向服务器报伤害
	/// </summary>
	public bool isReportHurt;

	public bool singleAttack;
}
