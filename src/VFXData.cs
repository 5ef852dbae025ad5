using UnityEngine;

/// <summary>
/// 范围技能
/// </summary>
public class VFXData
{
	public bool isSingle;

	public Vector3 currentPos;

	/// <summary>
	/// 有效半径
	/// </summary>
	public float vialdRadius;
}
