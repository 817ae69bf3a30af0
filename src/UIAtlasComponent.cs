using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sprite atlases by name. Nothing is drawn here: an atlas is an empty UIAtlas named
/// after it, made the first time it is asked for, and the names asked are kept.
/// </summary>
public class UIAtlasComponent
{
	private static UIAtlasComponent instance;

	private readonly Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

	public static UIAtlasComponent Instance
	{
		get
		{
			if (instance == null)
				instance = new UIAtlasComponent();
			return instance;
		}
	}

	public UIAtlas GetAtlas(string atlasName)
	{
		UIAtlas atlas;
		if (!atlases.TryGetValue(atlasName, out atlas) || atlas == null)
		{
			atlas = new GameObject(atlasName).AddComponent<UIAtlas>();
			atlases[atlasName] = atlas;
		}
		return atlas;
	}
}
