/*
 * Members an AI-controlled entity exposes: its object, transform, the player, the map and weapon
 * firing.
 */
using UnityEngine;

public interface AIEntity 
{
	GameObject GetGameObject();
	Transform GetTransform();
	Transform PlayerTransform { get; }
	MapManager MapManager { get; }
	void FireWeapon( Transform transform );
}
