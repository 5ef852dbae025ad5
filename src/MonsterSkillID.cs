using System.ComponentModel;

/// <summary>
/// 和ExpendNpcInfo.xml的SkillID对应的
/// </summary>
public enum MonsterSkillID
{
	/// <summary>
	/// 眼镜蛇怪用
	/// </summary>
	[Description("突厥突厥")]
	npc_chongfeng = 0,

	/// <summary>
	/// Values are explicit, so the order of these lines does not affect them.
	/// </summary>
	[Description("小老虎用")]
	gwtz = 1,

	[Description("大牛蛙")]
	mabijian = 2,

	/// <summary>
	/// The summary ties these values to SkillID in ExpendNpcInfo.xml, so they must be changed
	/// together with that file.
	/// </summary>
	[Description("金刚甲鱼用")]
	dazhiwuding = 3,
}
