/*
 * State with enter, exit and update hooks plus a check on whether it may switch.
 */
using UnityEngine;


public interface IState
{
	void Enter();

	void Exit();

	void Update();

	bool CanSwitch(object param);
}
