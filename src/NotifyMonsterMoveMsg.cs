using UnityEngine;

/// <summary>
/// 怪物移动
/// </summary>
public class NotifyMonsterMoveMsg
{
	public string MonsterID;

	public Vector3 TargetPos;
}
