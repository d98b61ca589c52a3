/*
 * Flies this flashing fighter from a point offset by (100, 100, -100) to the live player over one
 * second, following the player as it moves, then destroys itself and calls Player.respawn.
 */
using UnityEngine;

public class PlayerRespawn : MonoBehaviour
{
	Vector3 startPosition;
	Vector3 targetPosition;
	Vector3 targetCameraPosition;
	Vector3 startCameraPosition;
	PlayerCamera playerCamera;
	Player player;
	Fighter fighter;
	float startTime;
	public void Start ()
	{
		fighter = this.GetComponent<Fighter>();
		player = GameManager.Instance.Player;
		startPosition = player.transform.position + new Vector3(100,100,-100);
		this.transform.position = startPosition;
		this.GetComponent<Fighter>().SetBoosterScale(2f);
		startTime = Time.time;
	}
	public void Update()
	{
		fighter.FlashDamage();
		this.GetComponent<Fighter>().SetBankDirection(-1);
		// This is elapsed seconds over a one-second flight, so at 0.5 s the ship is halfway.
		float delta = (Time.time - startTime) / 1f;
		transform.position = Vector3.Lerp(startPosition, player.transform.position, delta);

		if(delta >= 1.0f)
		{
			DestroyImmediate(this.gameObject);
			GameManager.Instance.Player.respawn();
		}	
	}
}
