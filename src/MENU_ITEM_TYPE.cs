/*
 * Menu item kinds, with settings as one and package as two, each labelled.
 */
using System.ComponentModel;


public enum MENU_ITEM_TYPE
{
	[Description("设置")]
	MENU_SETTING = 1,

	[Description("包裹")]
	MENU_PACKAGE = 2,
}
