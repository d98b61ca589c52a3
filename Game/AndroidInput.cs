/// <summary>
/// Android reads the touch screen as iOS does.
/// </summary>
public class AndroidInput : IosInput {
}
