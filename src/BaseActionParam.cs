/// <summary>
/// What an action of the game is started with (ActionController); the base holds nothing.
/// </summary>
public class BaseActionParam {
}
