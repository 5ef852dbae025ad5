/// <summary>
/// 战斗请求: 每个请求发一行给服务器
/// </summary>
public class FightProxy
{
	/// <summary>
	/// 普通攻击伤害
	/// </summary>
	public void RequestNormalHurt(string targetID)
	{
		RequestInfo("hurt " + targetID);
	}

	/// <summary>
	/// 技能伤害, 多个目标用 * 隔开
	/// </summary>
	public void RequestSkillHurt(string targetIDs, string skillID)
	{
		RequestInfo(string.Format("skillhurt {0} {1}", targetIDs, skillID));
	}

	/// <summary>
	/// 吃药
	/// </summary>
	public void RequestEatYao(int index)
	{
		RequestInfo("eatyao " + index);
	}

	public void RequestInfo(string content)
	{
		NetManager.Instance.SendBusinessContent(content);
	}
}
