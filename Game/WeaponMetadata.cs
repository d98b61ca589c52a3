using UnityEngine;

/// <summary>
/// One level of one weapon, as GameManager's weapon definitions hold it: the shot it fires and the
/// seconds between two shots.
/// </summary>
[System.Serializable]
public class WeaponMetadata {
	public string className;
	public int weaponLevel;
	public GameObject shot;
	public float fireRate;
}
