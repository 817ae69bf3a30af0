using System.IO;
using UnityEngine;

/// <summary>
/// Files of the game: the persistent data folder (saves) and the Resources folder (assets written
/// while authoring; the game reads them through Resources.Load). Relative paths use '/'.
/// </summary>
public static class FilesUtility
{
    public static string Persistent_Data_Path
    {
        get
        {
            return Application.persistentDataPath;
        }
    }

    /// <summary>
    /// The Resources folder beside the game's data.
    /// </summary>
    static string Resources_Path
    {
        get
        {
            return Path.Combine(Application.dataPath, "Resources");
        }
    }

    public static bool ExistDirectoryAtDataPath(string relativePath)
    {
        return Directory.Exists(Path.Combine(Persistent_Data_Path, relativePath));
    }

    public static bool ExistDirectoryAtResourcesaPath(string relativePath)
    {
        return Directory.Exists(Path.Combine(Resources_Path, relativePath));
    }

    public static void MakeDirectoryAtResourcesPath(string relativePath)
    {
        Directory.CreateDirectory(Path.Combine(Resources_Path, relativePath));
    }

    /// <summary>
    /// Writes text to the file at relativePath under the Resources folder, opened with mode
    /// (Create overwrites it, Append adds to its end).
    /// </summary>
    public static void WriteToResourcesPath(string relativePath, string text, FileMode mode)
    {
        using (FileStream stream = new FileStream(Path.Combine(Resources_Path, relativePath), mode, FileAccess.Write))
        using (StreamWriter writer = new StreamWriter(stream))
        {
            writer.Write(text);
        }
    }
}
