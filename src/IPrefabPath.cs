/*
 * Gives an object a settable prefab path and a method to enqueue its model.
 */
using UnityEngine;


public interface IPrefabPath
{
	string PrefabPath { get; set; }

	void EnqueueModel();
}
