/// <summary>
/// 一个队友
/// </summary>
public class TeamInfo
{
	public string teamMateID;

	public string teamId;
}
