using UnityEngine;

/// <summary>
/// Tells apart weapons belonging to the player and to enemies.
/// </summary>
public enum WeaponType 
{
	PLAYER,
	ENEMY
}
