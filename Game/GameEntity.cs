using UnityEngine;

/// <summary>
/// What the player and the enemies share: the fighter, the two weapons, their health and damage,
/// and the AIEntity contract.
/// </summary>
public abstract class GameEntity : MonoBehaviour, AIEntity {
	public Fighter Fighter;
	public WeaponLauncher PrimaryWeapon;
	public WeaponLauncher SecondaryWeapon;
	
	public abstract float getHp();
	public abstract EntityType entityType { get; }
	public abstract void FireWeapon(Transform transform);
	public abstract void destroy();
	public abstract void takeDamage(float damage);
	
	public GameObject GetGameObject() {
		return gameObject;
	}
	
	public Transform GetTransform() {
		return transform;
	}
	
	public Transform PlayerTransform {
		get { return GameManager.Instance.Player.transform; }
	}
	
	public MapManager MapManager {
		get { return (MapManager)FindObjectOfType(typeof(MapManager)); }
	}
}
