/*
 * Exposes the ICloudDocuments plug-in through a lazily built shared instance. Create registers the
 * plug-in once under the name "iCloudWrapper" and Destroy tears it down, with a static flag
 * keeping each from running twice in a row. The remaining methods hand their arguments straight to
 * the matching plug-in call.
 */
using UnityEngine;
using Plugins;

public class iCloudWrapper
{
    /// <summary>
    /// Static, so the Create and Destroy guard holds across every instance, including ones made
    /// with the public constructor.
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
                // Built on the first read of Instance; later reads return the same object.
                instance = new iCloudWrapper();
            }
            return instance;
        }
    }

    public void Create()
    {
        if (!iCloudWrapperCreated)
        {
            // Set before the plug-in call, so if that call throws, the flag stays true and a later
            // Create does nothing.
            iCloudWrapperCreated = true;
            ICloudDocuments.Create("iCloudWrapper");
        }
    }

    public void Destroy()
    {
        if (iCloudWrapperCreated)
        {
            iCloudWrapperCreated = false;
            ICloudDocuments.Destroy();
        }
    }

    /// <summary>
    /// False until Create; the plug-in answers the file methods below through the
    /// "iCloudWrapper" object's iCloudCallback messages.
    /// </summary>
    public bool CloudIsAvailable()
    {
        bool state = ICloudDocuments.IsAvailable();
        return state;
    }

    public bool CloudUbiquityContainerIsAvailable()
    {
        bool state = ICloudDocuments.UbiquityContainerIsAvailable();
        return state;
    }

    public void Syncing()
    {
        ICloudDocuments.Sync();
    }

    /// <summary>
    /// False for a name the cloud doesn't hold, including null.
    /// </summary>
    public bool FileExistInCloud(string filename)
    {
        bool result = ICloudDocuments.FileExists(filename);
        return result;
    }

    public void UploadFile(string fileNameToSave, string fullFilePathInDocument)
    {
        ICloudDocuments.Upload(fileNameToSave, fullFilePathInDocument);
    }

    public void DownloadFile(string fileNameToLoad, string fullFilePathInDocument)
    {
        ICloudDocuments.Download(fileNameToLoad, fullFilePathInDocument);
    }

    public void DeleteFile(string fileNameToDelete)
    {
        ICloudDocuments.Delete(fileNameToDelete);
    }
}
