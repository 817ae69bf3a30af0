/*
 * Holds the manifest of saved files that is written to and read back from the cloud: four parallel
 * string lists in which index i of each list describes the same file, as iCloudObject.SaveToCloud
 * fills them. Custom ISerializable support stores each list under a fixed key, and the
 * deserialization constructor reads the same keys back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;

[System.Serializable()]
public class iCloudData : ISerializable {

    #region Properties

    /// <summary>
    /// Name of the file.
    /// </summary>
    public const string FileName = "SaveGameList.txt";
    /// <summary>
    /// These key strings are stored in every serialized manifest, so renaming one makes manifests
    /// saved earlier fail to load in the deserialization constructor.
    /// </summary>
    private const string CloudFilenameDesc = "CloudFilename";
    private const string OriginalFilenameDesc = "OriginalFilename";
    private const string FileNameAndPathDesc = "FileNameAndPath";
    private const string FolderPathDesc = "FolderPath";
    /// <summary>
    /// The lists hold, in order: cloud-side names (original name plus a folder suffix), original
    /// names, paths relative to the persistent data path, and their folders, with one entry per
    /// file.
    /// </summary>
    public List<string> iCloudFilename;
    public List<string> originalFilename;
    public List<string> fileNameAndPath;
    public List<string> folderPath;

    #endregion

    #region Constructor

    public iCloudData() {
        this.iCloudFilename = new List<string>();
        this.originalFilename = new List<string>();
        this.fileNameAndPath = new List<string>();
        this.folderPath = new List<string>();
    }

    public iCloudData(SerializationInfo info, StreamingContext ctxt) {
        this.iCloudFilename = (List<string>)info.GetValue(CloudFilenameDesc, typeof(List<string>));
        this.originalFilename = (List<string>)info.GetValue(OriginalFilenameDesc, typeof(List<string>));
        this.fileNameAndPath = (List<string>)info.GetValue(FileNameAndPathDesc, typeof(List<string>));
        this.folderPath = (List<string>)info.GetValue(FolderPathDesc, typeof(List<string>));
    }

    #endregion

    #region ISerializable

    public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
        info.AddValue(CloudFilenameDesc, this.iCloudFilename);
        info.AddValue(OriginalFilenameDesc, this.originalFilename);
        info.AddValue(FileNameAndPathDesc, this.fileNameAndPath);
        info.AddValue(FolderPathDesc, this.folderPath);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Empties each list in place; a list that is null stays null rather than being recreated.
    /// </summary>
    public void Clear() {
        if (this.iCloudFilename != null && this.iCloudFilename.Count > 0) {
            this.iCloudFilename.Clear();
        }

        if (this.originalFilename != null && this.originalFilename.Count > 0) {
            this.originalFilename.Clear();
        }

        if (this.fileNameAndPath != null && this.fileNameAndPath.Count > 0) {
            this.fileNameAndPath.Clear();
        }

        if (this.folderPath != null && this.folderPath.Count > 0) {
            this.folderPath.Clear();
        }
    }
    #endregion
}
