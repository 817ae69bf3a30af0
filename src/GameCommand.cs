/// <summary>
/// A command a screen hands to another (e.g. what the shared back button runs).
/// </summary>
public abstract class GameCommand
{
    public abstract void Execute();
}
