/*
 * Shows a pooled effect model from Effect/<name> on a target through ModelManager, then a
 * coroutine on this component returns it to the same pool after the given seconds.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 角色身上的特效
/// </summary>
public class AgentAnimEvents : MonoBehaviour
{
	/// <summary>
	/// 在目标身上显示 Effect/名字 的特效, seconds 秒后收回
	/// </summary>
	public void MonsterVFXBySkillID(string name, Transform target, float seconds)
	{
		string path = "Effect/" + name;
		ModelManager.Instance.AsynLoadModel(path, delegate (GameObject effect)
		{
			// Parenting makes the effect follow the target while it is shown.
			effect.transform.parent = target;
			effect.transform.position = target.position;
			StartCoroutine(HideEffect(path, effect, seconds));
		});
	}

	IEnumerator HideEffect(string path, GameObject effect, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		ModelManager.Instance.EnqueueModel(path, effect);
	}
}
