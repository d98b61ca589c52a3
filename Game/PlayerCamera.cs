using UnityEngine;

/// <summary>
/// The level's camera. It follows the player's path from above, easing currentHeight towards
/// wantedHeight, and keeps the ground extents that it sees in MinX, MaxX, MinZ and MaxZ.
/// </summary>
public class PlayerCamera : MonoBehaviour {
	private static PlayerCamera instance;
	
	public static float MinX, MaxX, MinZ, MaxZ;
	
	public float currentHeight = 150;
	public float wantedHeight = 150;
	public float heightDamping = 1;
	
	private Player player;
	
	public static PlayerCamera Instance {
		get { return instance; }
	}
	
	void Awake() {
		instance = this;
	}
	
	public void setPlayer(Player target) {
		player = target;
	}
	
	void LateUpdate() {
		if (player == null) return;
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, Time.deltaTime * heightDamping);
		transform.position = player.position + new Vector3(0, currentHeight, 0);
		
		// Looking straight down with a 60 degree view, the camera sees this far around its centre.
		float halfZ = currentHeight * Mathf.Tan(30 * Mathf.Deg2Rad);
		float halfX = halfZ * Screen.width / Screen.height;
		MinX = transform.position.x - halfX;
		MaxX = transform.position.x + halfX;
		MinZ = transform.position.z - halfZ;
		MaxZ = transform.position.z + halfZ;
	}
}
