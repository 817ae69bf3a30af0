/// <summary>
/// A shirt's lettering: the player's name and number.
/// </summary>
public class NameBakeParams : BakeParams
{
	public string name = string.Empty;
	public string number = string.Empty;

	public NameBakeParams(string id) : base(id)
	{
	}
}
