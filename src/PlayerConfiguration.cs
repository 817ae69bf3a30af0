using UnityEngine;

/// <summary>
/// A player's look: the shirt number texture its shirt shows.
/// </summary>
public class PlayerConfiguration : MonoBehaviour
{
	private Texture2D numberTexture;

	public Texture2D NumberTexture
	{
		get
		{
			return numberTexture;
		}
	}

	public void SetNumber(Texture2D texture)
	{
		numberTexture = texture;
		Debug.Log("[PlayerConfiguration] " + name + " shirt number texture '" + texture.name + "'");
	}
}
