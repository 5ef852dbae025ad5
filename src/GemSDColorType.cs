/*
 * Names gem colour kinds with labels; none is zero and the rest count up from it.
 */
using System.ComponentModel;

public enum GemSDColorType
{
	[Description("无颜色类型")]
	GEM_NONE_TYPE = 0,

	[Description("红色类型")]
	GEM_RED_TYPE,

	[Description("黄色类型")]
	GEM_YELLOW_TYPE,

	[Description("蓝色类型")]
	GEM_BLUE_TYPE,

	[Description("白色类型(紫金符专用)")]
	GEM_WHITE_TYPE,
}
