/*
 * Singleton pool of GameObjects per resource path: AsynLoadModel reuses a queued model or
 * instantiates the prefab and calls the callback before returning, and EnqueueModel deactivates a
 * model and queues it under its path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 模型加载和缓存池
/// </summary>
public class ModelManager
{
	private static ModelManager instance;

	public static ModelManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ModelManager();
			}
			return instance;
		}
	}

	private Dictionary<string, Queue<GameObject>> pool = new Dictionary<string, Queue<GameObject>>();

	/// <summary>
	/// 池里有就用池里的, 没有就从 Resources 实例化一个; 回调之后设置模型的 PrefabPath
	/// </summary>
	public void AsynLoadModel(string path, Action<GameObject> callback)
	{
		GameObject model = null;
		Queue<GameObject> queue;
		if (pool.TryGetValue(path, out queue))
		{
			// 池里的模型可能已经随父物体销毁
			while (queue.Count > 0 && !model)
			{
				model = queue.Dequeue();
			}
		}
		if (model)
		{
			model.SetActive(true);
		}
		else
		{
			model = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path));
		}
		// The callback runs before PrefabPath is assigned, so code in it cannot rely on that
		// property yet.
		callback(model);
		IPrefabPath prefab = model.GetComponent<IPrefabPath>();
		if (prefab != null)
		{
			prefab.PrefabPath = path;
		}
	}

	/// <summary>
	/// 模型放回池里
	/// </summary>
	public void EnqueueModel(string path, GameObject model)
	{
		model.SetActive(false);
		if (!pool.ContainsKey(path))
		{
			pool.Add(path, new Queue<GameObject>());
		}
		pool[path].Enqueue(model);
	}
}
