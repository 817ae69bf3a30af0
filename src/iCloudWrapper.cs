using UnityEngine;

public class iCloudWrapper
{
    /// <summary>
    /// Static, so Create and Destroy on any instance, including ones built with the public
    /// constructor, share this one flag.
    /// </summary>
    private static bool iCloudWrapperCreated = false;
    private static iCloudWrapper instance;

    public iCloudWrapper()
    {
    }

    public static iCloudWrapper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new iCloudWrapper();
            }
            return instance;
        }
    }

    public void Create()
    {
        if (!iCloudWrapperCreated)
        {
            iCloudWrapperCreated = true;
        }
    }

    public void Destroy()
    {
        if (iCloudWrapperCreated)
        {
            iCloudWrapperCreated = false;
        }
    }

    /// <summary>
    /// Always false, whatever the Create/Destroy state; the file methods below ignore their
    /// arguments.
    /// </summary>
    public bool CloudIsAvailable()
    {
        bool state = false;
        return state;
    }

    public bool CloudUbiquityContainerIsAvailable()
    {
        bool state = false;
        return state;
    }

    public void Syncing()
    {
    }

    /// <summary>
    /// Always false for any filename, including null.
    /// </summary>
    public bool FileExistInCloud(string filename)
    {
        bool result = false;
        return result;
    }

    public void UploadFile(string fileNameToSave, string fullFilePathInDocument)
    {
    }

    public void DownloadFile(string fileNameToLoad, string fullFilePathInDocument)
    {
    }

    public void DeleteFile(string fileNameToDelete)
    {
    }
}
