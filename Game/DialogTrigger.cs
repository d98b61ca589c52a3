/// <summary>
/// Shows its message in a width by height box in the middle of the screen for duration seconds.
/// </summary>
public class DialogTrigger : Trigger {
	private int width;
	private int height;
	private int duration;
	private string message;
	
	public DialogTrigger(int width, int height, int duration, string message) {
		this.width = width;
		this.height = height;
		this.duration = duration;
		this.message = message;
	}
	
	public override void execute(Enemy entity) {
		GameManager.Instance.showDialog(width, height, duration, message);
	}
}
