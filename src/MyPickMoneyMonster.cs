/// <summary>
/// 主角的捡金币宠物, 只在客户端, 跟着主角走
/// </summary>
public class MyPickMoneyMonster : Monster
{
	/// <summary>
	/// 离主角这么近就停下
	/// </summary>
	private const float followDistance = 2;

	/// <summary>
	/// Skips base Init, so NpcID is left as it was and followId is the logged-in player rather than
	/// info.followId.
	/// </summary>
	public override void Init(MonsterInfo info, string modelKey)
	{
		monsterInfo = info;
		followId = UserData.Instance.UserUniqueID;
		navAgent.stoppingDistance = followDistance;
	}

	void Update()
	{
		SetTarget(UserData.Instance.myPlayer.transform.position);
	}
}
