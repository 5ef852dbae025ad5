/// <summary>
/// 怪物和npc的模型配置
/// </summary>
public class NPCHeroInfo
{
	public string ModelIDKey;

	public string CityModelPath;

	/// <summary>
	/// 模型高度, 头顶ui用
	/// </summary>
	public float ModelHeigh;
}
