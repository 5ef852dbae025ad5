/*
 * Two login kinds, with New as zero and Old as one.
 */
using UnityEngine;

public enum LoginType
{
	New = 0,

	Old = 1
}
