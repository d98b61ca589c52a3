using UnityEngine;

/// <summary>
/// When the player's object enters this trigger, the pickup is destroyed and the player's Fighter
/// gets an auto turret named by pickupResourceName.
/// </summary>
public class PlayerPickup : MonoBehaviour {

	public string pickupResourceName;

	void OnTriggerEnter(Collider other)
	{
		if( other.gameObject == GameManager.Instance.Player.gameObject )
		{
			GameObject.Destroy( this.gameObject );
			other.gameObject.GetComponent<Fighter>().addAutoTurret( pickupResourceName );
		}
	}
}
