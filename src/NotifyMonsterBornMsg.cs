/// <summary>
/// 新怪物出生
/// </summary>
public class NotifyMonsterBornMsg
{
	public MonsterInfo newMonster;
}
