/*
 * Classifies an entity as unknown, player, enemy or NPC.
 */
using UnityEngine;

public enum EntityType
{
	UNKNOWN,
	PLAYER,
	ENEMY,
	NPC
}
