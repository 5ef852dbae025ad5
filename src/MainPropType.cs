/*
 * Four main property slots numbered one to four, each with a label.
 */
using System.ComponentModel;

public enum MainPropType
{
	[Description("主属性1")]
	MAIN_ONE_TYPE = 1,

	[Description("主属性2")]
	MAIN_TWO_TYPE,

	[Description("主属性3")]
	MAIN_THR_TYPE,

	[Description("主属性4")]
	MAIN_FOU_TYPE,
}
