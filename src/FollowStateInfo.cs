/*
 * Data for one character's overhead states: its unique id, model height and state list.
 */
using System.Collections.Generic;

/// <summary>
/// 头顶状态
/// </summary>
public class FollowStateInfo
{
	public string uniqueID;

	public float modelHeight;

	public List<NpcStateInfo> stateList;
}
