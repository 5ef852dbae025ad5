/*
 * Named handler for network messages that takes an IMsg and returns a bool.
 */
using UnityEngine;

public interface INetEvent
{
	bool HandleEvent (IMsg msg) ;
	
	string Name {get;}
}
