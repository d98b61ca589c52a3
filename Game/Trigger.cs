using UnityEngine;

/// <summary>
/// One action of a level, built from the level's XML. execute is given the enemy that it concerns,
/// or null when a level trigger runs it.
/// </summary>
public abstract class Trigger {
	protected LevelTrigger parent;
	
	public void setParent(LevelTrigger trigger) {
		parent = trigger;
	}
	
	public abstract void execute(Enemy entity);
}
