using UnityEngine;

/// <summary>
/// 接收游戏事件的脚本: Awake 时注册到 EventCenter, OnDestroy 时移除
/// </summary>
public class MVCBehavior : MonoBehaviour, IGameEvent
{
	string IGameEvent.Name { get { return GetType().Name; } }

	public virtual bool HandleEvent(GameEventType eventtype, object data)
	{
		return false;
	}

	void Awake()
	{
		EventCenter.AddListener(this);
	}

	void OnDestroy()
	{
		EventCenter.RemoveListener(this);
	}
}
