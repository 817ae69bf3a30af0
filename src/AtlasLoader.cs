using System;
using System.Collections.Generic;

/// <summary>
/// Loads the texture atlases of a content (or a group such as "Menu" and "Game") by name and
/// records which are loaded. Nothing is drawn here, so a load completes at once.
/// </summary>
public static class AtlasLoader
{
    static readonly HashSet<string> loaded = new HashSet<string>();

    public static void LoadContent(string name, Action onLoaded)
    {
        loaded.Add(name);
        if (onLoaded != null) onLoaded();
    }

    public static void UnloadContent(string name)
    {
        loaded.Remove(name);
    }

    public static bool IsLoaded(string name)
    {
        return loaded.Contains(name);
    }
}
