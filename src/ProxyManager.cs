/*
 * Lazily created singleton that hands out one shared instance per proxy type, made with its
 * parameterless constructor on first request; RetrieveProxy<FightProxy>() returns the same
 * FightProxy every time.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 每种 Proxy 一个, 第一次取时创建
/// </summary>
public class ProxyManager
{
	private static ProxyManager instance;

	public static ProxyManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ProxyManager();
			}
			return instance;
		}
	}

	private Dictionary<Type, object> proxies = new Dictionary<Type, object>();

	public T RetrieveProxy<T>() where T : new()
	{
		object proxy;
		if (!proxies.TryGetValue(typeof(T), out proxy))
		{
			proxy = new T();
			proxies.Add(typeof(T), proxy);
		}
		return (T)proxy;
	}
}
