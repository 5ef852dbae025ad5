/// <summary>
/// 施放技能
/// </summary>
public class NotifyUpdateUseSkillMsg
{
	public string attackerID;

	public string targetID;

	public string skillID;

	/// <summary>
	/// A value for the Animator's ActionParam integer.
	/// </summary>
	public ActionParamEnum actionID;
}
