using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The resources of a game: the groups loaded (the HUD, training or challenge props, the menu)
/// and the objects the loaders put here by id ("Stadium", "Ball"). Nothing is drawn; it records
/// what is loaded. Objects are handed out as they are, so releasing one keeps it in place.
/// </summary>
public class MatchResourcesManager
{
    static MatchResourcesManager instance;

    readonly HashSet<string> groups = new HashSet<string>();
    readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    public static MatchResourcesManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MatchResourcesManager();
            }
            return instance;
        }
    }

    public void LoadGroup(string group)
    {
        if (groups.Add(group))
        {
            Debug.Log("MatchResourcesManager: group " + group + " loaded");
        }
    }

    public void FlushGroup(string group)
    {
        if (groups.Remove(group))
        {
            Debug.Log("MatchResourcesManager: group " + group + " flushed");
        }
    }

    /// <summary>
    /// A loader hands in what it loaded; the object it replaces is destroyed.
    /// </summary>
    public void AddObject(string id, GameObject obj)
    {
        GameObject old;
        if (objects.TryGetValue(id, out old) && old != null && old != obj)
        {
            Object.Destroy(old);
        }
        objects[id] = obj;
    }

    /// <summary>
    /// The game's objects go with the game: destroyed, and the game's groups flushed.
    /// </summary>
    public void UnloadGame()
    {
        foreach (GameObject obj in objects.Values)
        {
            if (obj != null)
            {
                Object.Destroy(obj);
            }
        }
        objects.Clear();
        foreach (string group in new List<string>(groups))
        {
            FlushGroup(group);
        }
    }

    public GameObject GetObjectByID(string id)
    {
        GameObject obj;
        objects.TryGetValue(id, out obj);
        return obj;
    }

    public List<GameObject> GetActiveObjectsByTag(string tag)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject obj in objects.Values)
        {
            if (obj != null && obj.activeInHierarchy && obj.CompareTag(tag))
            {
                found.Add(obj);
            }
        }
        return found;
    }

    public GameObject GetActiveObjectByTag(string tag)
    {
        List<GameObject> found = GetActiveObjectsByTag(tag);
        return found.Count > 0 ? found[0] : null;
    }

    public void ReleaseObject(GameObject obj)
    {
    }

    public void ReleaseObject(GameObject[] objs)
    {
    }
}
