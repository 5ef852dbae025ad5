/*
 * Callbacks for an action's sound, effect, hurt calculation and end, each taking an untyped
 * parameter.
 */
using UnityEngine;

public interface IActionEvent
{
	void SoundEvent(object param);

	void EffectEvent(object param);

	void HurtCalculateEvent(object param);

	void ActionEndEvent(object param);
}
