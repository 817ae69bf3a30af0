/*
 * Keeps a named list of tag definitions on a scene object and persists it as JSON text under the
 * TagBag resources folder. Load reads the asset through Resources.Load, links the parent bag
 * through the stored hierarchy path and rebuilds the list. Save writes the parent's full path and
 * each tag's fields through FilesUtility. Add appends tags at run time, and the lookups scan the
 * list in order by ID or group, returning the first match. TagDefinitions is the serializable
 * record whose ID-taking constructors also compute its Hash.
 */
using System;


using System.Collections.Generic;

using UnityEngine;

using MiniJSON;

using Schema;

namespace Schema
{
    public class TagBag : MonoBehaviour
    {
        protected const string folder = "TagBag";

        public const string defaultName = "TagBag";

        /// <summary>
        /// Set by Load from the stored path, and read by Save to write that path back.
        /// </summary>
        public TagBag parentBag = null;

        protected string parentBagObjectName;

        public string bagName = defaultName;

        public List<TagDefinitions> tags = new List<TagDefinitions>();

        /// <summary>
        /// Builds a slash-separated path from the scene root down to the given object; a bag under
        /// Level under World gives /World/Level/Bag. A null bag gives an empty string, which Load
        /// treats as no parent.
        /// </summary>
        protected string GetFullNamePath(TagBag tagsBagScript)
        {
            string path = string.Empty;

            // Se ha un parentBag, aggiungo completando il percorso..
            if (tagsBagScript != null)
            {
                List<string> pathParents = new List<string>();

                // aggingo da quello attuale (prima aggiungo il me stesso)
                pathParents.Add(tagsBagScript.gameObject.name);

                // aggingo i seguenti sulla gerarchia
                for (var t = tagsBagScript.gameObject.transform; t.parent != null; t = t.parent)
                {
                    pathParents.Add(t.parent.gameObject.name);
                }

                // concateno tutto ..
                for (int p = pathParents.Count - 1; p >= 0; p--)
                {
                    path = path + "/" + pathParents[p];
                }
            }

            return path;
        }

        public void Load()
        {
            // No extension, as Resources.Load expects; Save writes the same path plus .txt.
            string tagbagAssetPath = folder + System.IO.Path.AltDirectorySeparatorChar + bagName;

            // Load the database of all the .json settings
            TextAsset file = Resources.Load(tagbagAssetPath) as TextAsset;

            // If the asset is missing nothing changes: the current tags and parent stay as they
            // are.
            if (file != null)
            {
                var dict = Json.Deserialize(file.text) as Dictionary<string, object>;

                // prima di tutto leggo la parentMonitor relativa
                parentBagObjectName = dict["parent"].ToString() as string;
                if (!(string.IsNullOrEmpty(parentBagObjectName)))
                {
                    // The stored full path is resolved with GameObject.Find; if nothing matches,
                    // parentBag keeps its previous value.
                    GameObject parentRoot = GameObject.Find(parentBagObjectName);
                    if (parentRoot)
                    {
                        parentBag = parentRoot.GetComponent<TagBag>();
                    }
                }

                // Read the tag properties from the array
                var tags_array = (List<object>)dict["tags"];
                // Clearing first keeps repeated loads from duplicating tags; the capacity is
                // preset to the array size.
                this.tags.Clear();          // elimino tutto per aggiungere successivamente
                this.tags.Capacity = tags_array.Count;

                // aggiungo quelli attuali
                for (int i = 0; i < tags_array.Count; i++)
                {
                    var tag_dict = (Dictionary<string, object>)tags_array[i];

                    // amount and indexof are parsed from their text form, so a non-integer value
                    // throws FormatException.
                    TagDefinitions tagAdd = new TagDefinitions(tag_dict["id"].ToString(), int.Parse(tag_dict["amount"].ToString()));

                    tagAdd.AssetPath        = tag_dict["asset"].ToString();
                    tagAdd.IndexOfParentArray = int.Parse(tag_dict["indexof"].ToString());
                    tagAdd.Prewarm          = tag_dict.ContainsKey("prewarm") ? bool.Parse(tag_dict["prewarm"].ToString()) : true;
                    tagAdd.Group            = tag_dict.ContainsKey("group") ? tag_dict["group"].ToString() : string.Empty;

                    this.tags.Add(tagAdd);
                }

                // se non faccio un unload di un asset caricato usando Resources.Load(..)..
                // mi continua a rimanere caricato anche se tolgo i riferimenti!
                Resources.UnloadAsset(file); 
            }
        }

        public void Save()
        {
            string tagbagAssetPath = folder + System.IO.Path.AltDirectorySeparatorChar + bagName;

            // Create the root dictionary object
            Dictionary<string, object> dict = new Dictionary<string, object>();

            // trovo la path del parent ..
            string path = GetFullNamePath(parentBag);
            // The parent is stored as its hierarchy path, not as a reference.
            dict.Add("parent", path);

            List<object> tags_array = new List<object>();

            // Create a smaller dictionary for each "tag" object from the level settings
            for (int t = 0; t < tags.Count; t++)
            {
                // Obj and Hash are not written; on load the constructor recomputes Hash from the
                // ID, and Obj starts null.
                Dictionary<string, object> tag = new Dictionary<string, object>();

                tag.Add("id", tags[t].ID);
                tag.Add("amount", tags[t].Amount);
                tag.Add("asset", tags[t].AssetPath);
                tag.Add("indexof", tags[t].IndexOfParentArray);
                tag.Add("prewarm", tags[t].Prewarm);
                tag.Add("group", tags[t].Group);

                tags_array.Add(tag);
            }

            dict.Add("tags", tags_array);

            string txt = Json.Serialize(dict);

            // Creates the folder on the first save; FileMode.Create overwrites any existing file.
            if (!(FilesUtility.ExistDirectoryAtResourcesaPath(folder)))
            {
                FilesUtility.MakeDirectoryAtResourcesPath(folder);
            }

            FilesUtility.WriteToResourcesPath(tagbagAssetPath + ".txt", txt, System.IO.FileMode.Create);
        }

        /// <summary>
        /// Aggiunge un TAG a run-time
        /// </summary>
        public void Add(string id, GameObject obj, int amount)
        {
            // Runtime tags have no asset path and index -1; IDs are not checked for duplicates, so
            // lookups find the earliest.
            TagDefinitions newTagDef = new TagDefinitions(id, amount);

            newTagDef.AssetPath             = string.Empty;
            newTagDef.IndexOfParentArray    = -1;
            newTagDef.Obj                   = obj;

            tags.Add(newTagDef);
        }

        /// <summary>
        /// Ritorna l'indice del TAG (vuol dire che non può essere chiamato a run-time (solo durante l'editing sarà valido)
        /// </summary>
        public int IndexOf(string id)
        {
            // Same result as GetIndexByObjectID: the index of the first tag with the ID, or -1.
            int indexReturn = - 1;

            for (int i = 0; i < tags.Count; i++)
            {
                if (tags[i].ID == id)
                {
                    indexReturn = i;
                    break;
                }
            }

            return indexReturn;
        }

        public string GetEditorAssetPathByObjectID(string id)
        {
            // Returns empty both when no tag matches and when the matching tag has no asset path.
            string pathToReturn = string.Empty;

            for (int t = 0; t < tags.Count; t++)
            {
                if (tags[t].ID == id)
                {
                    pathToReturn = tags[t].AssetPath;
                    break;
                }
            }

            return pathToReturn;
        }

        public int GetIndexByObjectID(string id)
        {
            int indexReturn = -1;

            for (int t = 0; t < tags.Count; t++)
            {
                if (tags[t].ID == id)
                {
                    indexReturn = t;
                    break;
                }
            }

            return indexReturn;
        }

        public string[] GetIDByGroup(string groupId)
        {
            // Collects IDs in list order; tags without a group match an empty groupId, and no
            // match gives an empty array.
            List<string> groupIDs = new List<string>();

            for (int t = 0; t < tags.Count; t++)
            {
                if (tags[t].Group == groupId)
                {
                    groupIDs.Add(tags[t].ID);
                }
            }

            return groupIDs.ToArray();
        }

        public string[] TagsID
        {
            get
            {
                // A new array is built on every access, in list order.
                string[] arrayResutl = new string[tags.Count];

                for (int t = 0; t < tags.Count; t++)
                {
                    arrayResutl[t] = tags[t].ID;
                }

                return arrayResutl;
            }
        }
    }

    #region CLASS TagDefinitions

    [Serializable]
    public class TagDefinitions
    {
        public string ID;

        public int Amount;

        [HideInInspector]
        public GameObject Obj;            // il puntatore all'oggetto nella memoria (nelle prove in UnityEditor)

        [HideInInspector]
        public int Hash;

        [HideInInspector]
        public string AssetPath;

        /// <summary>
        /// Index in the parent bag's array; -1 when set by a constructor or by Add.
        /// </summary>
        [HideInInspector]
        public int IndexOfParentArray;

        [HideInInspector]
        public bool Prewarm;

        [HideInInspector]
        public string Group;

        /// <summary>
        /// Chains to the three-argument constructor with an empty ID, amount 1 and no object.
        /// </summary>
        public TagDefinitions() : this(string.Empty, 1, null)
        {
        }

        /// <summary>
        /// Copies every field; Obj ends up referring to the same object, not a duplicate.
        /// </summary>
        public TagDefinitions(TagDefinitions copy)
        {
            ID                  = copy.ID;
            Amount              = copy.Amount;
            Obj                 = copy.Obj;
            Hash                = copy.Hash;
            AssetPath           = copy.AssetPath;
            IndexOfParentArray  = copy.IndexOfParentArray;
            Prewarm             = copy.Prewarm;
            Group               = copy.Group;
        }

        public TagDefinitions(string id)
        {
            ID                  = id;
            Amount              = 1;
            Obj                 = null;
            // Calling GetHashCode on a null id throws NullReferenceException.
            Hash                = id.GetHashCode();
            AssetPath           = string.Empty;
            IndexOfParentArray  = -1;
            Prewarm             = true;
            Group               = string.Empty;
        }

        public TagDefinitions(string id, int amount)
        {
            ID                  = id;
            Amount              = amount;
            Obj                 = null;
            Hash                = id.GetHashCode();
            AssetPath           = string.Empty;
            IndexOfParentArray  = -1;
            Prewarm             = true;
            Group               = string.Empty;
        }

        public TagDefinitions(string id, int amount, GameObject obj)
        {
            ID                  = id;
            Amount              = amount;
            Obj                 = obj;
            Hash                = id.GetHashCode();
            AssetPath           = string.Empty;
            IndexOfParentArray  = -1;
            Prewarm             = true;
            Group               = string.Empty;
        }

        /// <summary>
        /// Overwrites all eight fields from another definition, like the copy constructor but on an
        /// existing instance.
        /// </summary>
        public void SetDefinition(TagDefinitions tag)
        {
            ID                  = tag.ID;
            Amount              = tag.Amount;
            Obj                 = tag.Obj;
            Hash                = tag.Hash;
            AssetPath           = tag.AssetPath;
            IndexOfParentArray  = tag.IndexOfParentArray;
            Prewarm             = tag.Prewarm;
            Group               = tag.Group;
        }

        public void SetPrefabNameInResourcesFolder(string assetPath)
        {
            AssetPath = assetPath;
        }

        public string PrefabNameFromResourcesFolder()
        {
            // A null or empty AssetPath returns empty before any index arithmetic.
            if (string.IsNullOrEmpty(AssetPath))
                return string.Empty;

            string prefabStringName = string.Empty;
            // Expects a path that contains Resources and ends in .prefab:
            // Assets/Resources/Props/Ball.prefab starts just after Resources/ and drops the
            // suffix, giving Props/Ball.
            int attStart = AssetPath.LastIndexOf("Resources") + "Resources".Length + 1;
            int attLength = AssetPath.Length - attStart - ".prefab".Length;
            prefabStringName = AssetPath.Substring(attStart, attLength);
            return prefabStringName;
        }
    }

    #endregion
}
