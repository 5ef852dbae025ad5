/// <summary>
/// 按下的技能按钮
/// </summary>
public class SkillDataAndOperateInfo
{
	public SkillData SkillData;

	public OperateInfo OperateInfo;
}
