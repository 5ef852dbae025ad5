/// <summary>
/// 其他玩家
/// </summary>
public class NetPlayer : AbstractNpc
{
	public OtherPlayerData otherData;

	public bool isDie;

	public void Init(OtherPlayerData data, string heroKey)
	{
		NpcID = data.playerID;
		ReSetOtherPlayerData(data);
	}

	public void ReSetOtherPlayerData(OtherPlayerData data)
	{
		// Stores the reference, so later changes to the same OtherPlayerData object show here.
		otherData = data;
	}
}
