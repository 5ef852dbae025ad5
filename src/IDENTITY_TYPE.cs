/*
 * Classifies who an entity is: zero is non-player, then own player, other players, enemies,
 * friends, and normal and boss NPCs, each with a label.
 */
using System.ComponentModel;

public enum IDENTITY_TYPE
{
	[Description("非玩家")]
	AG_FUNCTION_TYPE = 0,

	[Description("玩家自己")]
	AG_PLAYER_OWNER_TYPE = 1 ,

	[Description("否则就是其他玩家啊 就是好人")]
	AG_PLAYER_OTHER_TYPE = 2,

	[Description("怪物都属于那一类型的")]
	AG_PLAYER_ENEMY_TYPE = 3,

	[Description("友军")]
	AG_PLAYER_FRIEND_TYPE = 4,

	[Description("Npc 的普通类型")]
	AG_NPC_NORAML_TYPE = 5,

	[Description("Npc 的Boss 类型")]
	AG_NPC_BOSS_TYPE = 6,
}
