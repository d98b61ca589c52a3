/// <summary>
/// One step of an enemy's AI script. start runs when the enemy reaches the step and update each
/// frame after it; once update reports the step done, the enemy goes on to step next(index).
/// </summary>
public abstract class AICommand {
	public virtual void start(Enemy enemy) {
	}
	
	public virtual bool update(Enemy enemy) {
		return true;
	}
	
	public virtual int next(int index) {
		return index + 1;
	}
}
