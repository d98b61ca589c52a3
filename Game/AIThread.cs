/*
 * Enumerations for AI command kinds, movement modes and weapon fire patterns.
 */
using UnityEngine;

public enum AI_COMMAND_TYPE
{
	NONE,
	MOVE,
	PROPERTY,
	TURRET,
	RESET,
	HEALTHBAR,
	EXECUTE
};

public enum AI_MOVE_MODE
{
	NONE,
	MOVE_FOR_SECONDS,
	MOVE_TO_POINT
};

public enum FIRE_MODE
{
	NONE,
	FORWARD,
	TOWARD_PLAYER,
	CIRCULAR
}
