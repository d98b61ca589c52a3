/// <summary>
/// Turns the enemy's turret at index on, firing weaponId at the player, or off.
/// </summary>
public class AITurretCommand : AICommand {
	private int index;
	private bool enabled;
	private int weaponId;
	
	public AITurretCommand(int index, bool enabled, int weaponId) {
		this.index = index;
		this.enabled = enabled;
		this.weaponId = weaponId;
	}
	
	public override void start(Enemy enemy) {
		enemy.setTurret(index, enabled, weaponId);
	}
}
