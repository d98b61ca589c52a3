/// <summary>
/// Goes on from the command at index, so the script can loop.
/// </summary>
public class AIResetCommand : AICommand {
	public int index;
	
	public override int next(int current) {
		return index;
	}
}
