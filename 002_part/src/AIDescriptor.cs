/// <summary>
/// An AI script of a level: the commands that an enemy runs in order.
/// </summary>
public class AIDescriptor {
	public readonly int id;
	public readonly AICommand[] commands;
	
	public AIDescriptor(int id, AICommand[] commands, Level level) {
		this.id = id;
		this.commands = commands;
	}
}
