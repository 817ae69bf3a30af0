/// <summary>
/// What SoccerBaker is asked to bake: id names the texture baked (e.g. "shirt_number"), width and
/// height its size in pixels.
/// </summary>
public class BakeParams
{
	public readonly string id;
	public int width = 128;
	public int height = 128;

	public BakeParams(string id)
	{
		this.id = id;
	}
}
