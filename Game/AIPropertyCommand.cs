/// <summary>
/// Sets the enemy firing: after fireDelay seconds it fires in fireMode every fireRate seconds for
/// fireDuration seconds, while its script goes on.
/// </summary>
public class AIPropertyCommand : AICommand {
	public AI_MOVE_MODE mode;
	public float fireDelay;
	public float fireDuration;
	public FIRE_MODE fireMode;
	public float fireRate;
	
	public override void start(Enemy enemy) {
		enemy.startFiring(fireMode, fireRate, fireDelay, fireDuration);
	}
}
