/*
 * Named handler that takes a game event type and untyped data and returns a bool.
 */
using UnityEngine;

public interface IGameEvent
{
	bool HandleEvent (GameEventType eventtype, object data) ;

	string Name {get;}
}
