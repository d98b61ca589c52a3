using UnityEngine;

/// <summary>
/// Puts the camera at height, easing to wantedHeight, sets the player's forward speed, and gives
/// the player a movement area of wantedHeight around its path.
/// </summary>
public class CameraTrigger : Trigger {
	public readonly float speed;
	public readonly float height;
	public readonly float wantedHeight;
	
	public CameraTrigger(float speed, float height, float wantedHeight) {
		this.speed = speed;
		this.height = height;
		this.wantedHeight = wantedHeight;
	}
	
	public override void execute(Enemy entity) {
		PlayerCamera.Instance.currentHeight = height;
		PlayerCamera.Instance.wantedHeight = wantedHeight;
		
		Player player = GameManager.Instance.Player;
		player.dst_velocity = new Vector3(0, 0, speed);
		player.setOffsets(this);
	}
}
