/*
 * Shared base for scene characters: Awake caches the NavMeshAgent and makes sure an
 * AgentAnimEvents exists, the Play methods set the Animator's ActionParam integer, movement goes
 * through the agent, and EnqueueModel returns the object to ModelManager's pool under PrefabPath.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 场景里的角色: 其他玩家, 怪物, 宠物和主角
/// </summary>
public abstract class AbstractNpc : MonoBehaviour, IPrefabPath
{
	public string NpcID;

	/// <summary>
	/// 宠物跟随的玩家
	/// </summary>
	public string followId;

	/// <summary>
	/// 到主角的距离, 切换目标时排序用
	/// </summary>
	public float distance;

	public string currentSkillID;

	public Transform mAttackTarget;

	/// <summary>
	/// 正在受击
	/// </summary>
	public bool isDamage;

	public float attakerSpeed = 1;

	public NavMeshAgent navAgent;

	public string PrefabPath { get; set; }

	protected virtual void Awake()
	{
		navAgent = GetComponent<NavMeshAgent>();
		if (GetComponent<AgentAnimEvents>() == null)
		{
			gameObject.AddComponent<AgentAnimEvents>();
		}
	}

	/// <summary>
	/// 播放动作, 攻击动作面向攻击目标
	/// </summary>
	public void PlayAction(ActionParamEnum action)
	{
		// Only values above Mode_Attack, such as the attacks 11 to 13, turn the character, and
		// only when a target is set; IDLE, DIE and 10 itself play in place.
		if (action > ActionParamEnum.Mode_Attack && mAttackTarget)
		{
			transform.LookAt(mAttackTarget.position);
		}
		GetComponent<Animator>().SetInteger("ActionParam", (int)action);
	}

	/// <summary>
	/// 播放技能动作, 面向攻击目标
	/// </summary>
	public void PlaySkillAction(ActionParamEnum action)
	{
		if (mAttackTarget)
		{
			transform.LookAt(mAttackTarget.position);
		}
		PlayAction(action);
	}

	public void PlayDieAction()
	{
		PlayAction(ActionParamEnum.DIE);
	}

	/// <summary>
	/// 混乱: 在这段时间里乱跑
	/// </summary>
	public void Scared(float seconds)
	{
		StartCoroutine(RunAround(seconds));
	}

	IEnumerator RunAround(float seconds)
	{
		// time grows by one per one-second wait, so seconds = 2.5 picks three random spots, at
		// about 0, 1 and 2 seconds.
		for (float time = 0; time < seconds; time++)
		{
			SetTarget(transform.position + new Vector3(Random.Range(-3f, 3f), 0, Random.Range(-3f, 3f)));
			yield return new WaitForSeconds(1);
		}
	}

	public void SetTarget(Vector3 target)
	{
		// Clears the halt that Monster.Stop sets, so the new destination is followed.
		navAgent.isStopped = false;
		navAgent.SetDestination(target);
	}

	/// <summary>
	/// 模型放回 ModelManager 的池里
	/// </summary>
	public void EnqueueModel()
	{
		ModelManager.Instance.EnqueueModel(PrefabPath, gameObject);
	}
}
