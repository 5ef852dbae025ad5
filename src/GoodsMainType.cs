/*
 * Main item categories numbered one to four, so zero matches none of them.
 */
using System.ComponentModel;

public enum GoodsMainType
{
	[Description("装备")]
	EQUIPEMT_TYPE = 1,

	[Description("武器")]
	WEAPON_TYPE,

	[Description("宝石")]
	GEM_TYPE,

	[Description("道具")]
	PROP_TYPE,
}
