/*
 * Asset listing folders under the persistent data path whose .txt files get saved, each with a
 * cloud-name suffix.
 */
using UnityEngine;
using System.Collections.Generic;

public class iCloudSavePath : ScriptableObject {

    [System.Serializable]
    public class Info {

        public string folderWithoutDocumentRoot;
        public string suffixForFile;
        [HideInInspector]
        public string diskFolder;
    }

    public List<Info> pathInformation;
}
