/// <summary>
/// A trigger, despite its name: it gives the enemy it runs with the level's AI descriptor of that id.
/// </summary>
public class SetAICommand : Trigger {
	private int id;
	private Level level;
	
	public SetAICommand(int id, Level level) {
		this.id = id;
		this.level = level;
	}
	
	public override void execute(Enemy entity) {
		if (entity != null) entity.setDescriptor(level.getDescriptorFromId(id));
	}
}
