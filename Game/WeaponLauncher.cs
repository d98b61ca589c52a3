using UnityEngine;

/// <summary>
/// Fires a weapon: each shot is an instance of the definition's shot prefab, a Weapon, that leaves
/// from the given transform. init switches to another definition (another weapon or level).
/// </summary>
public class WeaponLauncher : MonoBehaviour {
	public WeaponMetadata metadata;
	
	private float nextShot;
	private GameObject lastShot;
	
	public void init(WeaponMetadata weapon) {
		metadata = weapon;
	}
	
	/// <summary>
	/// Fires once the definition's fireRate has passed since the last shot.
	/// </summary>
	public void fire(Collider owner, WeaponType type, Transform from) {
		if (Time.time < nextShot) return;
		shoot(type, from.position, from.rotation);
	}
	
	public GameObject shoot(WeaponType type, Vector3 position, Quaternion rotation) {
		if (metadata == null) return null;
		nextShot = Time.time + metadata.fireRate;
		lastShot = Instantiate(metadata.shot, position, rotation) as GameObject;
		lastShot.GetComponent<Weapon>().weaponType = type;
		return lastShot;
	}
	
	/// <summary>
	/// Ends the shot still being fired.
	/// </summary>
	public void StopFiring() {
		if (lastShot != null) Destroy(lastShot);
	}
}
