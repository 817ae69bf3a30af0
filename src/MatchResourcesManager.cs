using System.Collections.Generic;
using Schema;
using UnityEngine;

/// <summary>
/// The resources of a game: the groups loaded (the HUD, training or challenge props, the menu)
/// and the objects the loaders put here by id ("Stadium", "Ball"). Nothing is drawn; it records
/// what is loaded. Objects are handed out as they are, so releasing one keeps it in place.
/// The tagged objects of the TagBag (Resources/TagBag/TagBag) come from its prefabs (no art: an
/// object named and tagged by the tag id, with its SchemaPivot): those of no group are prewarmed
/// once and kept, those of a group come and go with it.
/// </summary>
public class MatchResourcesManager
{
    static MatchResourcesManager instance;

    readonly HashSet<string> groups = new HashSet<string>();
    readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    readonly Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// The component of a prefab that a set-up behaviour looks for.
    /// </summary>
    static readonly Dictionary<string, System.Type> prefabComponents = new Dictionary<string, System.Type>()
    {
        { "Training/EnduranceGameBoard", typeof(TrainingManagedPianoPunteggio) },
    };

    TagBag bag;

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
        if (bag == null)
        {
            bag = new GameObject(TagBag.defaultName).AddComponent<TagBag>();
            bag.Load();
            // A new bag (the first load, or after the engine was reset) has none of the groups.
            groups.Clear();
            pool.Clear();
            Spawn(string.Empty);
        }
        if (groups.Add(group))
        {
            Debug.Log("MatchResourcesManager: group " + group + " loaded");
            Spawn(group);
        }
    }

    public void FlushGroup(string group)
    {
        if (groups.Remove(group))
        {
            Debug.Log("MatchResourcesManager: group " + group + " flushed");
            foreach (GameObject obj in pool[group])
            {
                Object.Destroy(obj);
            }
            pool.Remove(group);
        }
    }

    void Spawn(string group)
    {
        List<GameObject> spawned = new List<GameObject>();
        foreach (TagDefinitions tag in bag.tags)
        {
            if (tag.Group != group || (group == string.Empty && !tag.Prewarm))
            {
                continue;
            }
            for (int i = 0; i < tag.Amount; i++)
            {
                GameObject obj = new GameObject(tag.ID);
                obj.tag = tag.ID;
                new GameObject(StaticConf.SchemaTagHelper.SchemaPivot).transform.SetParent(obj.transform, false);
                System.Type component;
                if (prefabComponents.TryGetValue(tag.PrefabNameFromResourcesFolder(), out component))
                {
                    obj.AddComponent(component);
                }
                spawned.Add(obj);
            }
        }
        pool[group] = spawned;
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

    /// <summary>
    /// A loader's object, else the first tagged object of that id.
    /// </summary>
    public GameObject GetObjectByID(string id)
    {
        GameObject obj;
        objects.TryGetValue(id, out obj);
        return obj != null ? obj : All().Find(o => o != null && o.name == id);
    }

    List<GameObject> All()
    {
        List<GameObject> all = new List<GameObject>(objects.Values);
        foreach (List<GameObject> spawned in pool.Values)
        {
            all.AddRange(spawned);
        }
        return all;
    }

    public List<GameObject> GetActiveObjectsByTag(string tag)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject obj in All())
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
