/// <summary>
/// 目标身上的伤害效果
/// </summary>
public class NotifyMonsterHpMsg
{
	public string monsterID;

	public CutBloodHurtEffect cutBloodHurtEffect;
}
