using UnityEngine;

/// <summary>
/// 一个怪物或宠物
/// </summary>
public class MonsterInfo
{
	public string MonsterID;

	public string MonsterName;

	/// <summary>
	/// 模型配置的key
	/// </summary>
	public string ModelIDKey;

	/// <summary>
	/// 宠物跟随的玩家, 野怪为空
	/// </summary>
	public string followId;

	public Vector3 MonPos;

	/// <summary>
	/// 99 以上是显示状态的npc
	/// </summary>
	public int monsterGradeType;

	public string LV;

	public MonsterType type;

	public int MStateType;
}
