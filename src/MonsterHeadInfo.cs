using UnityEngine;

/// <summary>
/// 怪物头顶ui需要的信息
/// </summary>
public struct MonsterHeadInfo
{
    /// <summary>
    /// 怪物的骨骼节点
    /// </summary>
    public Transform Target;

    /// <summary>
    /// 怪物模型显示的高度
    /// </summary>
    public float ModelH;

    /// <summary>
    /// 怪物的名称
    /// </summary>
    public string Name;

    /// <summary>
    /// 怪物的id
    /// </summary>
    public string NpcID;

    /// <summary>
    /// 是否显示血槽
    /// </summary>
    public bool showBlood;

    /// <summary>
    /// 当前血量百分比
    /// </summary>
    public float currentHpPercent;

    /// <summary>
    /// 怪物等级
    /// </summary>
    public int mGradeType;

    /// <summary>
    /// 是否显示队伍标识
    /// </summary>
    public bool showTeam;

    /// <summary>
    /// 怪物等级 6 内型是字符串
    /// </summary>
    public string monsterLV;

    /// <summary>
    /// 怪物类型
    /// </summary>
    public MonsterType monsterType; 
}
