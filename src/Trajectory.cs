using UnityEngine;

/// <summary>
/// 击退
/// </summary>
public class Trajectory : MonoBehaviour
{
	/// <summary>
	/// 目标沿攻击者到目标的方向后退 distance
	/// </summary>
	public void JiTui(Transform target, Transform attacker, float distance)
	{
		Vector3 direction = target.position - attacker.position;
		direction.y = 0;
		target.position = target.position + direction.normalized * distance;
	}
}
