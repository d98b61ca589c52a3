/// <summary>
/// Shows the enemy's health bar at x, y, or hides it.
/// </summary>
public class AIHealthbarCommand : AICommand {
	private bool show;
	private int x;
	private int y;
	
	public AIHealthbarCommand(bool show, int x, int y) {
		this.show = show;
		this.x = x;
		this.y = y;
	}
	
	public override void start(Enemy enemy) {
		enemy.showHealthbar(show, x, y);
	}
}
