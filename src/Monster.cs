/*
 * Monster or pet: Awake also reads the CapsuleCollider radius into modelWidth, Init copies the id
 * and followId from MonsterInfo, Stop halts the agent until SetTarget, and ShowFollowIcon
 * broadcasts its transform.
 */
using UnityEngine;

/// <summary>
/// 怪物或宠物
/// </summary>
public class Monster : AbstractNpc
{
	public MonsterInfo monsterInfo;

	/// <summary>
	/// 模型半径, 近战攻击距离用
	/// </summary>
	public float modelWidth;

	protected override void Awake()
	{
		base.Awake();
		modelWidth = GetComponent<CapsuleCollider>().radius;
	}

	public virtual void Init(MonsterInfo info, string modelKey)
	{
		monsterInfo = info;
		NpcID = info.MonsterID;
		followId = info.followId;
	}

	public void Stop()
	{
		navAgent.isStopped = true;
	}

	/// <summary>
	/// 显示跟随图标
	/// </summary>
	public void ShowFollowIcon()
	{
		EventCenter.HandleGameEvent(GameEventType.GAME_SHOW_FOLLOW_ICON_EVENT, transform);
	}
}
