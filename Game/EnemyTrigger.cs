using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns its model as an Enemy with its figures and AI, and tells its level trigger, which runs its
/// ondestroy triggers once all the enemies it spawned are gone.
/// </summary>
public class EnemyTrigger : Trigger {
	public Vector3 root;
	public Object model;
	public Vector3 startPosition;
	public Vector3 startRotation;
	public int weapon_id;
	public float health;
	public bool invincible;
	public AIDescriptor descriptor;
	public List<Trigger> onDestroyTriggers = new List<Trigger>();
	public List<HealthTrigger> onHealthTriggers = new List<HealthTrigger>();
	
	public override void execute(Enemy entity) {
		GameObject obj = Object.Instantiate(model, startPosition, Quaternion.Euler(startRotation.x, startRotation.y, startRotation.z)) as GameObject;
		Enemy enemy = obj.GetComponent<Enemy>();
		if (enemy == null) enemy = obj.AddComponent<Enemy>();
		enemy.spawned(this, parent);
		parent.notifyEnemySpawned();
	}
}
