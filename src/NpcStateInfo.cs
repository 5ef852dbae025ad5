/// <summary>
/// 一个头顶状态
/// </summary>
public class NpcStateInfo
{
	public int stateType;

	public NpcStateInfo(int stateType)
	{
		this.stateType = stateType;
	}
}
