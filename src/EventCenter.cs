/*
 * Static broadcaster: each listener is registered at most once, and HandleGameEvent calls every
 * registered listener in order, ignoring their return values.
 */
using System.Collections.Generic;

/// <summary>
/// 游戏事件中心: 把事件交给每个注册的 IGameEvent
/// </summary>
public static class EventCenter
{
	private static List<IGameEvent> listeners = new List<IGameEvent>();

	public static void AddListener(IGameEvent listener)
	{
		if (!listeners.Contains(listener))
		{
			listeners.Add(listener);
		}
	}

	public static void RemoveListener(IGameEvent listener)
	{
		listeners.Remove(listener);
	}

	public static void HandleGameEvent(GameEventType eventtype, object data)
	{
		// Loops over a copy so listeners may register or leave during dispatch.
		foreach (IGameEvent listener in listeners.ToArray())
		{
			listener.HandleEvent(eventtype, data);
		}
	}
}
