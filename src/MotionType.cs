/*
 * Declares a serializable two-value enum, WalkCycle then Grounded.
 */
using UnityEngine;

[System.Serializable]

public enum MotionType
{
	WalkCycle,
	Grounded
};
