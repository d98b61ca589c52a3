/// <summary>
/// Runs the level trigger with the given id: at once for a delay below 0, else after delay seconds.
/// </summary>
public class ExecuteTrigger : Trigger {
	private int id;
	private float delay;
	
	public ExecuteTrigger(int id, float delay) {
		this.id = id;
		this.delay = delay;
	}
	
	public override void execute(Enemy entity) {
		LevelTrigger trigger = GameManager.Instance.SelectedLevel.getTriggerFromId(id);
		if (delay < 0) {
			trigger.execute();
		} else {
			GameManager.Instance.executeTrigger(trigger, delay);
		}
	}
}
