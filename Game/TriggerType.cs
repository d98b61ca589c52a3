using UnityEngine;

/// <summary>
/// Kinds of level trigger, from dialog and camera through spawning, audio and ending the level.
/// </summary>
public enum TriggerType 
{
	NONE,
	DIALOG,
	CAMERA,
	ENEMY,
	PLAYER_SPAWN,
	MUSIC,
	SOUND,
	CLEAR_ENEMY,
	END_LEVEL,
	EXECUTE
}
