using System.Collections.Generic;

/// <summary>
/// Runs its children, with the enemy, once that enemy's health falls to hp.
/// </summary>
public class HealthTrigger : Trigger {
	public readonly float hp;
	
	private List<Trigger> children = new List<Trigger>();
	
	public HealthTrigger(float hp) {
		this.hp = hp;
	}
	
	public List<Trigger> Children {
		get { return children; }
	}
	
	public override void execute(Enemy entity) {
		foreach (Trigger trigger in children) {
			trigger.execute(entity);
		}
	}
}
