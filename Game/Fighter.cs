using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A ship: its own figures (shield hit points, regeneration per second) and effects (model,
/// booster, explosion, damage flash, banking) and the auto turrets picked up in flight.
/// </summary>
public class Fighter : MonoBehaviour {
	public float shieldHitPoints = 2;
	public float shipRegeneration = 0.05f;
	public GameObject Explosion;
	public AudioClip explosionSound;
	public GameObject model;
	public Transform booster;
	public float bankAngle = 30;
	public Color flashColor = Color.red;
	
	private float flashTime;
	private List<GameObject> autoTurrets = new List<GameObject>();
	
	/// <summary>
	/// Tints the ship for a tenth of a second; called each frame, it keeps the tint on.
	/// </summary>
	public void FlashDamage() {
		flashTime = 0.1f;
	}
	
	void Update() {
		if (flashTime <= 0 || renderer == null) return;
		flashTime -= Time.deltaTime;
		renderer.material.color = flashTime > 0 ? flashColor : renderer.sharedMaterial.color;
	}
	
	public void SetModelActive(bool active) {
		if (model != null) model.SetActiveRecursively(active);
	}
	
	public void doExplosionEffects() {
		if (explosionSound != null) AudioSource.PlayClipAtPoint(explosionSound, transform.position);
	}
	
	public void addAutoTurret(string resourceName) {
		GameObject turret = Instantiate(Resources.Load(resourceName), transform.position, transform.rotation) as GameObject;
		turret.transform.parent = transform;
		autoTurrets.Add(turret);
	}
	
	public void removeAutoTurrets() {
		foreach (GameObject turret in autoTurrets) Destroy(turret);
		autoTurrets.Clear();
	}
	
	public void SetBoosterScale(float scale) {
		if (booster != null) booster.localScale = new Vector3(scale, scale, scale);
	}
	
	/// <summary>
	/// Rolls the ship by bankAngle times the direction, -1 to 1.
	/// </summary>
	public void SetBankDirection(float direction) {
		transform.rotation = Quaternion.Euler(0, 0, -bankAngle * direction);
	}
}
