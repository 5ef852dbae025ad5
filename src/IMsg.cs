/*
 * Network message with a read-only message ID plus a settable success flag and result description.
 */
using UnityEngine;

public interface IMsg
{
	NetMessageType MsgID { get; }

	bool Succeed { get; set; }

	string RetDesc { get; set; }
}
