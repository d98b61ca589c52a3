/// <summary>
/// Makes the enemy invincible, or hittable again.
/// </summary>
public class SetInvincible : AICommand {
	private bool enabled;
	
	public SetInvincible(bool enabled) {
		this.enabled = enabled;
	}
	
	public override void start(Enemy enemy) {
		enemy.invincible = enabled;
	}
}
