using UnityEngine;

/// <summary>
/// MOVE_FOR_SECONDS moves by velocity for time seconds; MOVE_TO_POINT moves to position, which is
/// relative to the trigger's root as the enemy's start is, at speed. With overrideRotation the enemy
/// first turns to rotation; with fire it fires in fireMode every fireRate seconds while it moves.
/// </summary>
public class AIMoveCommand : AICommand {
	public AI_MOVE_MODE mode;
	public FIRE_MODE fireMode;
	public Vector3 velocity;
	public Vector3 position;
	public Vector3 rotation;
	public float time;
	public float speed;
	public float fireRate;
	public bool fire;
	public bool overrideRotation;
	
	public override void start(Enemy enemy) {
		if (overrideRotation) enemy.transform.rotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
		if (fire) enemy.startFiring(fireMode, fireRate, 0, float.MaxValue);
	}
	
	public override bool update(Enemy enemy) {
		bool done = true;
		if (mode == AI_MOVE_MODE.MOVE_FOR_SECONDS) {
			enemy.transform.position += velocity * Time.deltaTime;
			done = enemy.commandTime >= time;
		} else if (mode == AI_MOVE_MODE.MOVE_TO_POINT) {
			Vector3 target = enemy.root + position;
			Vector3 way = target - enemy.transform.position;
			float step = speed * Time.deltaTime;
			done = way.magnitude <= step;
			enemy.transform.position = done ? target : enemy.transform.position + way.normalized * step;
		}
		if (done && fire) enemy.stopFiring();
		return done;
	}
}
