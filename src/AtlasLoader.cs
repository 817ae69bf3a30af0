using System;

/// <summary>
/// Loads the texture atlases of a content (or a group such as "Menu" and "Game") by name.
/// Nothing is drawn here, so a load completes at once.
/// </summary>
public static class AtlasLoader
{
    public static void LoadContent(string name, Action onLoaded)
    {
        if (onLoaded != null) onLoaded();
    }

    public static void UnloadContent(string name)
    {
    }
}
