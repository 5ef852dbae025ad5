/// <summary>
/// 主角
/// </summary>
public class CityPlayer : AbstractNpc
{
	/// <summary>
	/// 当前选中的目标
	/// </summary>
	public AbstractNpc TargetNpc;
}
