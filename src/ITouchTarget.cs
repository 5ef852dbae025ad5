/*
 * Touch target that can show its target icon and exposes a read-only NpcID.
 */
using UnityEngine;

public interface ITouchTarget
{
	void ShowTargetIcon();

	string NpcID { get;}
}
