using System.Collections.Generic;

/// <summary>
/// 主角的队伍
/// </summary>
public class TeamProxy
{
	public List<TeamInfo> teamInfoList = new List<TeamInfo>();

	/// <summary>
	/// 队伍里有这个id就是队友
	/// </summary>
	public bool IsTeammate(string id)
	{
		return teamInfoList.Exists(info => info.teamMateID == id);
	}
}
