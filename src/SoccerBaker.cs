using System;
using UnityEngine;

/// <summary>
/// Bakes textures (a shirt's name and number) for the players' materials. Stand-in for the
/// renderer side: nothing is drawn, the texture is blank, of the size asked, named after the id
/// and the lettering it stands for.
/// </summary>
public class SoccerBaker
{
	private static SoccerBaker instance;

	public static SoccerBaker Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SoccerBaker();
			}
			return instance;
		}
	}

	/// <summary>
	/// Bakes the texture bakeParams asks for and hands it to onBaked with the params.
	/// </summary>
	public void Bake(BakeParams bakeParams, Action<BakeParams, Texture2D> onBaked)
	{
		Texture2D texture = new Texture2D(bakeParams.width, bakeParams.height);
		texture.name = bakeParams.id;

		NameBakeParams nameParams = bakeParams as NameBakeParams;
		if (nameParams != null)
		{
			texture.name += " " + nameParams.name + " " + nameParams.number;
		}

		Debug.Log("[SoccerBaker] baked '" + texture.name + "' " + texture.width + "x" + texture.height);

		if (onBaked != null)
		{
			onBaked(bakeParams, texture);
		}
	}
}
