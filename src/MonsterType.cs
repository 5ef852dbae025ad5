using System.ComponentModel;

/// <summary>
/// 怪物的类型
/// </summary>
public enum MonsterType
{
	/// <summary>
	///野兽
    /// </summary>
	[Description("野兽类")]
	Beast = 8,

	/// <summary>
	/// 鸟类
	/// </summary>
	[Description("鸟精类")]
	BIRD = 9,

	/// <summary>
	/// 虫子类
	/// </summary>
	[Description("昆虫类")]
	BUGS = 12,

	/// <summary>
	/// 僵尸魂魄类
	/// </summary>
	[Description("僵魂类")]
	JHH = 14,

	/// <summary>
	/// 妖怪类
	/// </summary>
	[Description("妖怪类")]
	LOOKER = 16,

	/// <summary>
	/// 城卫1
	/// </summary>
	[Description("城卫1")]
	CW1 = 18,

	/// <summary>
	/// 城卫2
	/// </summary>
	[Description("城卫2")]
	CW2 = 19
}
