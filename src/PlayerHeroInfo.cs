/// <summary>
/// 玩家英雄的模型配置
/// </summary>
public class PlayerHeroInfo
{
	public int HeroIndex;

	public string CityModelPath;

	public float ModelHeigh;
}
