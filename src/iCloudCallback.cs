/*
 * Re-raises string notifications as static C# events: each private method receives one string and
 * forwards it to its event's subscribers, and does nothing when none are attached. Two methods
 * reshape the input first. One turns an availability message into a flag plus text, and the other
 * turns a semicolon-separated file list into a list of names. Because the events are static,
 * subscribers such as iCloudObject receive them whichever instance gets the call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class iCloudCallback : MonoBehaviour {

    public static event Action<String> FileDownloadedSuccessfulEvent;
    public static event Action<String> FileUploadedSuccessfulEvent;
    public static event Action<String> FileDownloadedFailedEvent;
    public static event Action<String> FileUploadedFailedEvent;
    public static event Action<String> DocumentErrorEvent;
    public static event Action<bool, String> CloudAvailabilityEvent;
    public static event Action<List<string>> FilesChangedEvent;
    public static event Action<String> DeleteSuccessfulEvent;
    public static event Action<String> DeleteFailedEvent;

    #region iCloudWrapper Events

    /// <summary>
    /// The null check matters: an event with no subscribers is null, and invoking it would throw a
    /// NullReferenceException.
    /// </summary>
    void FileDownloadedSuccessful(String filename) {
        if (FileDownloadedSuccessfulEvent != null) {
            FileDownloadedSuccessfulEvent(filename);
        }
    }

    void FileUploadedSuccessful(String filename) {
        if (FileUploadedSuccessfulEvent != null) {
            FileUploadedSuccessfulEvent(filename);
        }
    }

    void FileDownloadedFailed(String error) {
        if (FileDownloadedFailedEvent != null) {
            FileDownloadedFailedEvent(error);
        }
    }

    void FileUploadedFailed(String error) {
        if (FileUploadedFailedEvent != null) {
            FileUploadedFailedEvent(error);
        }
    }

    void DocumentError(String error) {
        if (DocumentErrorEvent != null) {
            DocumentErrorEvent(error);
        }
    }

    /// <summary>
    /// A message containing the #NO_LONGER_AVAILABLE# marker is reported as unavailable; any other
    /// message is reported as available.
    /// </summary>
    void CloudAvailability(String msg) {
        if (CloudAvailabilityEvent != null) {
            if (msg.Contains("#NO_LONGER_AVAILABLE#")) {
                msg = msg.Substring(0, "#NO_LONGER_AVAILABLE#".Length);
                CloudAvailabilityEvent(false, msg);
            } else {
                msg = msg.Substring(0, "#AVAILABLE#".Length);
                CloudAvailabilityEvent(true, msg);
            }
        }
    }

    /// <summary>
    /// Empty entries are dropped, so "a.txt;;b.txt;" yields the two names a.txt and b.txt, and an
    /// empty string yields an empty list.
    /// </summary>
    void FilesChanged(String files) {
        if (FilesChangedEvent != null) {
            List<string> filesChanged = new List<string>();
            char[] delimiters = new char[] { ';' };
            string[] parts = files.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            filesChanged.AddRange(parts);
            FilesChangedEvent(filesChanged);
        }
    }

    void DeleteSuccessful(String filename) {
        if (DeleteSuccessfulEvent != null) {
            DeleteSuccessfulEvent(filename);
        }
    }

    void DeleteFailed(String error) {
        if (DeleteFailedEvent != null) {
            DeleteFailedEvent(error);
        }
    }

    #endregion
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
