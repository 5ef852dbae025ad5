/*
 * Static helpers for display: the name, floating-number and tip helpers only build event data and
 * broadcast it through EventCenter, so nothing shows unless a registered listener handles that
 * event, and the two effect helpers play a pooled effect on the target for effectSeconds through
 * its AgentAnimEvents.
 */
using UnityEngine;

/// <summary>
/// 界面显示: 头顶名字, 飘字, 提示和特效
/// </summary>
public static class ViewUtil
{
	/// <summary>
	/// 一个飘字, GAME_SHOW_CUT_BLOOD_NUMBER_EVENT 的数据
	/// </summary>
	public class CutBloodNumber
	{
		public Transform target;
		public int index;
		public float height;
		public int number;
		public Color startColor;
		public Color endColor;
		public float scale;
		public string text;
	}

	/// <summary>
	/// 效果显示的秒数
	/// </summary>
	private const float effectSeconds = 1;

	public static void ShowMonsterName(Transform target, string name, float modelHeight, string npcID, bool showBlood, float hpPercent, int gradeType, string lv, bool showTeam)
	{
		// Passes default(MonsterType), the enum's zero value, and unlike the other overload makes
		// showTeam required.
		ShowMonsterName(target, name, modelHeight, npcID, showBlood, hpPercent, gradeType, lv, default(MonsterType), showTeam);
	}

	/// <summary>
	/// 生成头顶名字
	/// </summary>
	public static void ShowMonsterName(Transform target, string name, float modelHeight, string npcID, bool showBlood, float hpPercent, int gradeType, string lv, MonsterType type, bool showTeam = false)
	{
		MonsterHeadInfo info = new MonsterHeadInfo();
		info.Target = target;
		info.ModelH = modelHeight;
		info.Name = name;
		info.NpcID = npcID;
		info.showBlood = showBlood;
		info.currentHpPercent = hpPercent;
		info.mGradeType = gradeType;
		info.monsterLV = lv;
		info.monsterType = type;
		info.showTeam = showTeam;
		EventCenter.HandleGameEvent(GameEventType.GAME_TOP_NAME_CREATE_EVENT, info);
	}

	/// <summary>
	/// 飘字: 伤害数字或效果文字, index 是同一目标上第几个飘字
	/// </summary>
	public static void ShowCutBlood(Transform target, int index, float height, int number, Color start, Color end, float scale, string text = null)
	{
		CutBloodNumber cut = new CutBloodNumber();
		cut.target = target;
		cut.index = index;
		cut.height = height;
		cut.number = number;
		cut.startColor = start;
		cut.endColor = end;
		cut.scale = scale;
		cut.text = text;
		// Every listener receives this same object, so one that changes it changes what later
		// listeners see.
		EventCenter.HandleGameEvent(GameEventType.GAME_SHOW_CUT_BLOOD_NUMBER_EVENT, cut);
	}

	public static void ShowFloatTip(string text)
	{
		EventCenter.HandleGameEvent(GameEventType.GAME_SHOW_TIP_EVENT, text);
	}

	/// <summary>
	/// 回血特效
	/// </summary>
	public static void ShowRecoverEffect(Transform target)
	{
		// Needs AgentAnimEvents on the target; AbstractNpc.Awake adds one to every character, so a
		// character's transform has one.
		target.GetComponent<AgentAnimEvents>().MonsterVFXBySkillID("recover", target, effectSeconds);
	}

	/// <summary>
	/// 掉血特效
	/// </summary>
	public static void ShowHurtDropBloodAnim(Transform target)
	{
		target.GetComponent<AgentAnimEvents>().MonsterVFXBySkillID("dropblood", target, effectSeconds);
	}
}
