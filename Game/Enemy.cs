/*
 * Each frame Update steps the AI script, fires while inside the window that startFiring sets, aims
 * and fires each enabled turret at the player and refreshes the health bar, and it does nothing
 * once dead is set. Commands act back through startFiring, stopFiring, setTurret, showHealthbar
 * and commandTime. Damage goes from OnCollisionEnter through takeDamage to the Health setter,
 * which runs health triggers and at zero calls destroy.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy spawned by an EnemyTrigger. It runs its AI descriptor's commands in order and fires on
/// the schedule they set. The player's shots lower its health; its health triggers run as the
/// health falls, and at zero it ends: the explosion, a kill and its score, then its level trigger
/// and its own ondestroy triggers.
/// </summary>
public class Enemy : GameEntity {
	public GameObject explosion;
	public int score = 100;
	public ProgressBar healthBar;
	public Transform[] turrets = new Transform[0];
	
	public bool invincible;
	public Vector3 root;
	/// <summary>
	/// Seconds in the current command: reset to 0 when it starts and raised by the frame time
	/// before each update call.
	/// </summary>
	public float commandTime;
	
	private float health = 1;
	private float maxHealth = 1;
	private bool dead;
	private LevelTrigger levelTrigger;
	private List<Trigger> onDestroyTriggers = new List<Trigger>();
	private List<HealthTrigger> healthTriggers = new List<HealthTrigger>();
	
	private AIDescriptor descriptor;
	private int commandIndex;
	private bool commandStarted;
	
	private FIRE_MODE fireMode;
	private float fireRate;
	private float fireStart;
	private float fireEnd;
	private float nextShot;
	
	public void spawned(EnemyTrigger trigger, LevelTrigger parent) {
		root = trigger.root;
		health = maxHealth = trigger.health;
		invincible = trigger.invincible;
		PrimaryWeapon = gameObject.AddComponent<WeaponLauncher>();
		PrimaryWeapon.init(GameManager.Instance.GetWeapon(trigger.weapon_id));
		setDescriptor(trigger.descriptor);
		levelTrigger = parent;
		onDestroyTriggers = trigger.onDestroyTriggers;
		// A copy, because the Health setter removes each trigger as it fires; the trigger's own
		// list stays whole for any later spawn.
		healthTriggers = new List<HealthTrigger>(trigger.onHealthTriggers);
	}
	
	public float Health {
		get { return health; }
		set {
			health = value;
			// Loops over a snapshot so the list can shrink inside the loop, and removal makes each
			// trigger fire at most once. With triggers at hp 5 and 2, one hit from 6 to 1 fires
			// both, in list order.
			foreach (HealthTrigger trigger in healthTriggers.ToArray()) {
				if (health <= trigger.hp && healthTriggers.Remove(trigger)) trigger.execute(this);
			}
			if (health <= 0) destroy();
		}
	}
	
	public override float getHp() {
		return health;
	}
	
	public override EntityType entityType {
		get { return EntityType.ENEMY; }
	}
	
	public override void takeDamage(float damage) {
		if (invincible || dead) return;
		Health = health - damage;
	}
	
	public override void destroy() {
		// Set first, so triggers run below cannot end this enemy twice, and Update stops from now
		// on.
		if (dead) return;
		dead = true;
		if (explosion != null) Instantiate(explosion, transform.position, transform.rotation);
		GameManager.Instance.Kills++;
		GameManager.Instance.PlayerScore += score;
		if (levelTrigger != null) levelTrigger.onDestroy(this);
		foreach (Trigger trigger in onDestroyTriggers) trigger.execute(this);
		Destroy(gameObject);
	}
	
	void OnCollisionEnter(Collision collision) {
		Weapon weapon = collision.gameObject.GetComponent<Weapon>();
		if (weapon == null || weapon.weaponType != WeaponType.PLAYER || dead) return;
		
		// An invincible enemy takes no damage, but the shot still plays its sound and is removed.
		takeDamage(weapon.Damage);
		weapon.playCollisionAudio();
		Destroy(weapon.gameObject);
	}
	
	public void setDescriptor(AIDescriptor ai) {
		descriptor = ai;
		commandIndex = 0;
		commandStarted = false;
	}
	
	public void startFiring(FIRE_MODE mode, float rate, float delay, float duration) {
		fireMode = mode;
		fireRate = rate;
		// At Time.time 10 with delay 2 and duration 3, shots come from 12 until just before 15,
		// the first at 12.
		fireStart = Time.time + delay;
		fireEnd = fireStart + duration;
		nextShot = fireStart;
	}
	
	public void stopFiring() {
		fireEnd = Time.time;
	}
	
	public void setTurret(int index, bool on, int weaponId) {
		WeaponLauncher launcher = turrets[index].GetComponent<WeaponLauncher>();
		if (launcher == null) launcher = turrets[index].gameObject.AddComponent<WeaponLauncher>();
		launcher.init(GameManager.Instance.GetWeapon(weaponId));
		launcher.enabled = on;
	}
	
	public void showHealthbar(bool show, int x, int y) {
		if (healthBar == null) return;
		healthBar.enabled = show;
		healthBar.x = x;
		healthBar.y = y;
	}
	
	public override void FireWeapon(Transform from) {
		PrimaryWeapon.shoot(WeaponType.ENEMY, from.position, from.rotation);
	}
	
	/// <summary>
	/// FORWARD along the enemy's facing, TOWARD_PLAYER at the player, CIRCULAR a ring of eight.
	/// </summary>
	private void fire(FIRE_MODE mode) {
		if (mode == FIRE_MODE.FORWARD) {
			FireWeapon(transform);
		} else if (mode == FIRE_MODE.TOWARD_PLAYER) {
			PrimaryWeapon.shoot(WeaponType.ENEMY, transform.position, Quaternion.LookRotation(PlayerTransform.position - transform.position, Vector3.up));
		} else if (mode == FIRE_MODE.CIRCULAR) {
			// Eight shots about the world up axis, whatever way the enemy faces.
			for (int angle = 0; angle < 360; angle += 45) {
				PrimaryWeapon.shoot(WeaponType.ENEMY, transform.position, Quaternion.Euler(0, angle, 0));
			}
		}
	}
	
	void Update() {
		if (dead) return;
		
		if (descriptor != null && commandIndex < descriptor.commands.Length) {
			AICommand command = descriptor.commands[commandIndex];
			if (!commandStarted) {
				commandStarted = true;
				commandTime = 0;
				command.start(this);
			}
			commandTime += Time.deltaTime;
			// A command that is done at once has start and one update in the same frame. Past the
			// last index the script stops, but firing and turrets go on.
			if (command.update(this)) {
				commandStarted = false;
				commandIndex = command.next(commandIndex);
			}
		}
		
		// fireRate is the seconds between two shots.
		if (Time.time >= fireStart && Time.time < fireEnd && Time.time >= nextShot) {
			// Counted from this frame, so there is at most one shot per frame: with rate 0.5 from
			// 12, shots come near 12, 12.5 and 13.
			nextShot = Time.time + fireRate;
			fire(fireMode);
		}
		
		foreach (Transform turret in turrets) {
			WeaponLauncher launcher = turret.GetComponent<WeaponLauncher>();
			if (launcher == null || !launcher.enabled) continue;
			turret.LookAt(PlayerTransform.position, Vector3.up);
			launcher.fire(gameObject.collider, WeaponType.ENEMY, turret);
		}
		
		if (healthBar != null) healthBar.progressValue = health / maxHealth;
	}
}
