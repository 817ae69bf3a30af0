/*
 * Saves and restores a set of text files through iCloudWrapper, with an iCloudData manifest as the
 * index. SaveToCloud scans the folders listed in the savePath asset and writes the manifest to
 * Conf/Management/SaveGameList.txt. It then uploads the manifest, followed by each file under a
 * suffixed name. LoadFromCloud downloads the manifest; the download success handler deserializes
 * it, checks that each stored path stays under the persistent data path, then downloads every file
 * and raises LoadFromCloudCompleted once all have arrived, or with false on a failure. Create must
 * run first, since it subscribes the handlers that drive this chain.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class iCloudObject : MonoBehaviour {

    #region Singleton

    /// <summary>
    /// Set by the first instance to wake; any later instance destroys its own game object in Awake.
    /// </summary>
    public static iCloudObject Instance { get; private set; }

    #endregion

    /// <summary>
    /// Raised with true when loading finishes, including when no manifest exists or it lists no
    /// files, and with false when the manifest is rejected or a download fails.
    /// </summary>
    public event Action<bool> LoadFromCloudCompleted;

    [SerializeField]
    private iCloudSavePath savePath;
    private iCloudData currentData;
    private int currentUploadCounter;
    /// <summary>
    /// Counts successful data-file downloads since the manifest was read; it is compared with the
    /// manifest's entry count to detect completion.
    /// </summary>
    private int currentDownloadCounter;

    private void Awake() {
        // Check if an instance already exists
        if (iCloudObject.Instance != null) {
            Debug.Log("Destroying duplicate game object instance.");
            UnityEngine.Object.Destroy(gameObject);
            return;
        }

        this.name = "iCloudWrapper";

        // Create singleton
        iCloudObject.Instance = this;

        // Do not destroy this game object when loading a new scene
        UnityEngine.Object.DontDestroyOnLoad(this);
    }

    private void OnDestroy() {}

    #region PUBLIC METHODS

    /// <summary>
    /// Pair each Create with one Destroy: calling Create twice subscribes every handler twice, so
    /// each callback would run twice.
    /// </summary>
    public void Create() {

        iCloudWrapper.Instance.Create();

        iCloudCallback.CloudAvailabilityEvent += HandleCloudAvailabilityEvent;
        iCloudCallback.DocumentErrorEvent += HandleDocumentErrorEvent;
        iCloudCallback.FileDownloadedFailedEvent += HandleFileDownloadedFailedEvent;
        iCloudCallback.FileDownloadedSuccessfulEvent += HandleFileDownloadedSuccessfulEvent;
        iCloudCallback.FilesChangedEvent += HandleFilesChangedEvent;
        iCloudCallback.FileUploadedFailedEvent += HandleFileUploadedFailedEvent;
        iCloudCallback.FileUploadedSuccessfulEvent += HandleFileUploadedSuccessfulEvent;
    }

    public void Destroy() {

        iCloudCallback.CloudAvailabilityEvent -= HandleCloudAvailabilityEvent;
        iCloudCallback.DocumentErrorEvent -= HandleDocumentErrorEvent;
        iCloudCallback.FileDownloadedFailedEvent -= HandleFileDownloadedFailedEvent;
        iCloudCallback.FileDownloadedSuccessfulEvent -= HandleFileDownloadedSuccessfulEvent;
        iCloudCallback.FilesChangedEvent -= HandleFilesChangedEvent;
        iCloudCallback.FileUploadedFailedEvent -= HandleFileUploadedFailedEvent;
        iCloudCallback.FileUploadedSuccessfulEvent -= HandleFileUploadedSuccessfulEvent;

        // Handlers are removed before the wrapper is destroyed, and clearing currentData makes the
        // next save start from a new manifest.
        iCloudWrapper.Instance.Destroy();
        currentData = null;
    }

    public void LoadFromCloud() {

        // Without a manifest in the cloud there is nothing to restore, so completion is reported
        // as success at once.
        if (iCloudWrapper.Instance.FileExistInCloud(iCloudData.FileName) == true) {
            // document is stored in the iCloud directory
            iCloudWrapper.Instance.DownloadFile(iCloudData.FileName, "Conf/Management" + Path.AltDirectorySeparatorChar + "SaveGameList.txt");
        } else {
            if (LoadFromCloudCompleted != null) {
                LoadFromCloudCompleted(true);
            }
        }
    }

    public void SaveToCloud() {

        // Create the current data
        if (currentData != null) {
            // The manifest is rebuilt from scratch on every save, so files removed from disk drop
            // out of it.
            currentData.Clear();
        } else {
            currentData = new iCloudData();
        }

        // Prepare the data
        char[] delimiters = new char[] { '.' };
        foreach (iCloudSavePath.Info info in this.savePath.pathInformation) {

            if (FilesUtility.ExistDirectoryAtDataPath(info.folderWithoutDocumentRoot) == true) {

                info.diskFolder = FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + info.folderWithoutDocumentRoot;

                DirectoryInfo node = new DirectoryInfo(info.diskFolder);
                FileInfo[] files = node.GetFiles("*.txt");

                for (int i = 0; i < files.Length; i++) {
                    // add the original name of the file
                    this.currentData.originalFilename.Add(files[i].Name);

                    // Only the first two dot-separated parts are used: slot1.txt with suffix _A
                    // becomes slot1_A.txt in the cloud, and the original name is kept alongside
                    // it.
                    string[] resultStr = files[i].Name.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    string newFileName = resultStr[0] + info.suffixForFile + "." + resultStr[1];

                    // Stored paths drop the persistent data path and its separator, so with a data
                    // path of /data/app the file /data/app/Saves/slot1.txt is recorded as
                    // Saves/slot1.txt.
                    this.currentData.iCloudFilename.Add(newFileName);
                    // add the file path without the Persistent_Data_Path
                    this.currentData.fileNameAndPath.Add(files[i].FullName.Replace(FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar, string.Empty));
                    // add the folder path
                    this.currentData.folderPath.Add(files[i].DirectoryName.Replace(FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar, string.Empty));
                }
            }
        }

        // Serialize to disk
        iCloudSerializer serializer = new iCloudSerializer();
        serializer.SerializeObject(FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + "Conf/Management" + Path.AltDirectorySeparatorChar + "SaveGameList.txt", this.currentData);
        // Upload game save list file
        iCloudWrapper.Instance.UploadFile(iCloudData.FileName, "Conf/Management" + Path.AltDirectorySeparatorChar + "SaveGameList.txt");

        // Clear.
        this.currentUploadCounter = 0;

        // Upload files
        for (int i = 0; i < this.currentData.originalFilename.Count; ++i) {
            // Each file is uploaded under its suffixed cloud name from its relative local path;
            // the lists share indices, so the i-th entries belong together.
            iCloudWrapper.Instance.UploadFile(this.currentData.iCloudFilename[i], this.currentData.fileNameAndPath[i]);
        }
    }

    #endregion

    #region Upload Events

    // Called when successfully uploaded file to iCloud
    private void HandleFileUploadedSuccessfulEvent(string filename) {}

    // Called when failed to upload file to iCloud
    private void HandleFileUploadedFailedEvent(string error) {}

    #endregion

    #region iCloud Callback Events

    // Called when files are changed by iCloud
    private void HandleFilesChangedEvent(List<string> filesChanged) {}

    // Called when successfully downloaded file
    private void HandleFileDownloadedSuccessfulEvent(string filename) {

        // A download of the manifest itself starts ReadSaveGameFile. Every other success counts
        // toward the total, and completion fires when the count reaches the manifest's entry
        // count, for example on the third success for three entries.
        if (filename == iCloudData.FileName) {
            ReadSaveGameFile();
        } else {
            this.currentDownloadCounter += 1;
            if (this.currentDownloadCounter == currentData.iCloudFilename.Count && LoadFromCloudCompleted != null) {
                LoadFromCloudCompleted(true);
            }
        }
    }

    // Called when failed to download file
    private void HandleFileDownloadedFailedEvent(String error) {

        if (LoadFromCloudCompleted != null) {
            LoadFromCloudCompleted(false);
        }
    }

    // Called when a document error occur
    private void HandleDocumentErrorEvent(string error) {}

    // Called when the current cloud/user changes or cloud becomes unavailable or comes back
    // This is a platform specific event. The method is called when the device is using a different iCloud account, iCloud sync preference, or loses connection to cloud service
    private void HandleCloudAvailabilityEvent(bool isAvailable, string msg) {}

    #endregion

    #region  Private Methods

    /// <summary>
    /// Every entry is validated before any download starts, so one missing or escaping path rejects
    /// the whole manifest; the counter is reset here so that completion counts only this load.
    /// </summary>
    private void ReadSaveGameFile() {

        iCloudSerializer serializer = new iCloudSerializer();
        currentData = serializer.DeSerializeObject(FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + "Conf/Management" + Path.AltDirectorySeparatorChar + "SaveGameList.txt");
        this.currentDownloadCounter = 0;
        for (int i = 0; i < this.currentData.iCloudFilename.Count; ++i) {
            if (this.currentData.fileNameAndPath == null || i >= this.currentData.fileNameAndPath.Count || !IsInsideDataPath(this.currentData.fileNameAndPath[i])) {
                if (LoadFromCloudCompleted != null) {
                    LoadFromCloudCompleted(false);
                }
                return;
            }
        }
        // An empty manifest would never reach the counter check in the download success handler,
        // so completion is reported here.
        if (this.currentData.iCloudFilename.Count == 0) {
            if (LoadFromCloudCompleted != null) {
                LoadFromCloudCompleted(true);
            }
            return;
        }
        for (int i = 0; i < this.currentData.iCloudFilename.Count; ++i) {
            iCloudWrapper.Instance.DownloadFile(this.currentData.iCloudFilename[i], this.currentData.fileNameAndPath[i]);
        }
    }

    /// <summary>
    /// Resolves the combined path, collapsing .. segments, and accepts it only if it starts with
    /// the absolute data root plus a trailing separator. With root /data/app, Saves/a.txt resolves
    /// to /data/app/Saves/a.txt and is accepted, while ../other/a.txt resolves to /data/other/a.txt
    /// and is rejected.
    /// </summary>
    private static bool IsInsideDataPath(string relativePath) {
        if (string.IsNullOrEmpty(relativePath)) {
            return false;
        }
        string basePath = FilesUtility.Persistent_Data_Path;
        if (string.IsNullOrEmpty(basePath)) {
            basePath = ".";
        }
        string root = Path.GetFullPath(basePath);
        // The trailing separator stops a sibling such as /data/app2 from passing a prefix check
        // against /data/app.
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString())) {
            root += Path.DirectorySeparatorChar;
        }
        // Path.Combine returns relativePath alone when it is rooted, so an absolute entry is
        // judged by its own location.
        string full = Path.GetFullPath(Path.Combine(basePath, relativePath));
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    #endregion
}
