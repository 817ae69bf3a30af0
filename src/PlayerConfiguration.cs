using UnityEngine;

/// <summary>
/// A player's look: the shirt number texture its shirt shows.
/// </summary>
public class PlayerConfiguration : MonoBehaviour
{
	public void SetNumber(Texture2D texture)
	{
		Debug.Log("[PlayerConfiguration] " + name + " shirt number texture '" + texture.name + "'");
	}
}
