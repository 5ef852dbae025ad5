/*
 * Carries the list of monsters sent with the monster refresh event.
 */
using System.Collections.Generic;

/// <summary>
/// 刷新怪物
/// </summary>
public class MonsterMsg
{
	public List<MonsterInfo> SMonsterList = new List<MonsterInfo>();
}
