/// <summary>
/// An AI script of a level: the commands that an enemy runs in order.
/// </summary>
public class AIDescriptor {
	public readonly AICommand[] commands;
	
	public AIDescriptor(int id, AICommand[] commands, Level level) {
		this.commands = commands;
	}
}
