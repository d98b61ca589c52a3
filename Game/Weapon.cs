using UnityEngine;

/// <summary>
/// A shot in flight: it flies along its facing at speed. Whom it hurts is its weaponType; what it
/// hits plays its collision audio and removes it.
/// </summary>
public class Weapon : MonoBehaviour {
	public WeaponType weaponType;
	public float Damage = 0.25f;
	public float speed = 200;
	public AudioClip collisionAudio;
	
	void Update() {
		transform.position += transform.forward * speed * Time.deltaTime;
	}
	
	public void playCollisionAudio() {
		if (collisionAudio != null) AudioSource.PlayClipAtPoint(collisionAudio, transform.position);
	}
}
