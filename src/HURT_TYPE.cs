using UnityEngine;

/// <summary>
/// Every value is explicit, so reordering the lines does not change the numbers. 0 means no effect.
/// </summary>
public enum HURT_TYPE
{
    TYPE_HURT_NONE = 0,//无效果
    TYPE_HURT_NORMAL = 1,//冲击
    TYPE_HURT_DIZZINESS = 2,//眩晕
    TYPE_HURT_FLY = 3,//击飞
}
