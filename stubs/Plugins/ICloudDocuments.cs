// Stand-in for the iOS iCloud documents plug-in (the ubiquity container, upload, download, delete,
// exists, availability), which can't be had here. The container is a local folder (ContainerPath:
// STANDIN_ICLOUD_DIR, by default "StandInICloud" under the system's temporary folder); files are
// copied between it and the game's documents folder (Application.persistentDataPath, document paths
// are relative to it). As the native plug-in does, each result is sent as a Unity message
// (UnitySendMessage) to the receiving object named at Create: FileUploadedSuccessful /
// FileUploadedFailed, FileDownloadedSuccessful / FileDownloadedFailed (the cloud file name, or the
// error), DeleteSuccessful / DeleteFailed, FilesChanged (the container's file names, ';'-separated).
// The messages go at once, before the call returns.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Plugins
{
	public static class ICloudDocuments
	{
		private static string containerPath;
		private static string receiver;

		/// <summary>The folder that stands for the ubiquity container.</summary>
		public static string ContainerPath
		{
			get
			{
				if (containerPath == null)
				{
					string fromEnv = Environment.GetEnvironmentVariable("STANDIN_ICLOUD_DIR");
					containerPath = string.IsNullOrEmpty(fromEnv) ? Path.Combine(Path.GetTempPath(), "StandInICloud") : fromEnv;
				}
				return containerPath;
			}
			set { containerPath = value; }
		}

		/// <summary>Starts the plug-in; its messages go to the object named receiverObject.</summary>
		public static void Create(string receiverObject)
		{
			receiver = receiverObject;
			Directory.CreateDirectory(ContainerPath);
		}

		public static void Destroy()
		{
			receiver = null;
		}

		/// <summary>True while created (the user is signed in to iCloud).</summary>
		public static bool IsAvailable()
		{
			return receiver != null;
		}

		public static bool UbiquityContainerIsAvailable()
		{
			return receiver != null && Directory.Exists(ContainerPath);
		}

		/// <summary>Syncs the container: reports its files as changed.</summary>
		public static void Sync()
		{
			if (!UbiquityContainerIsAvailable()) return;
			List<string> names = new List<string>();
			foreach (string file in Directory.GetFiles(ContainerPath)) names.Add(Path.GetFileName(file));
			names.Sort(StringComparer.Ordinal);
			Send("FilesChanged", string.Join(";", names.ToArray()));
		}

		public static bool FileExists(string cloudName)
		{
			return UbiquityContainerIsAvailable() && IsPlainName(cloudName) && File.Exists(Path.Combine(ContainerPath, cloudName));
		}

		/// <summary>Copies the document at documentPath to the container as cloudName.</summary>
		public static void Upload(string cloudName, string documentPath)
		{
			string error = Copy(DocumentFile(documentPath), cloudName, true);
			if (error == null)
			{
				Debug.Log("[iCloud] uploaded " + documentPath + " as " + cloudName);
				Send("FileUploadedSuccessful", cloudName);
			}
			else
			{
				Send("FileUploadedFailed", error);
			}
		}

		/// <summary>Copies cloudName from the container to the document at documentPath.</summary>
		public static void Download(string cloudName, string documentPath)
		{
			string error = Copy(DocumentFile(documentPath), cloudName, false);
			if (error == null)
			{
				Debug.Log("[iCloud] downloaded " + cloudName + " to " + documentPath);
				Send("FileDownloadedSuccessful", cloudName);
			}
			else
			{
				Send("FileDownloadedFailed", error);
			}
		}

		public static void Delete(string cloudName)
		{
			if (!FileExists(cloudName))
			{
				Send("DeleteFailed", "no file " + cloudName + " in the cloud");
				return;
			}
			File.Delete(Path.Combine(ContainerPath, cloudName));
			Send("DeleteSuccessful", cloudName);
		}

		private static string DocumentFile(string documentPath)
		{
			return Path.Combine(Application.persistentDataPath, documentPath ?? "");
		}

		// A cloud file is a plain name in the container's top folder.
		private static bool IsPlainName(string cloudName)
		{
			return !string.IsNullOrEmpty(cloudName) && cloudName.IndexOfAny(new char[] { '/', '\\' }) < 0 && cloudName != "." && cloudName != "..";
		}

		// null when done, else the error.
		private static string Copy(string documentFile, string cloudName, bool upload)
		{
			if (!UbiquityContainerIsAvailable()) return "iCloud is not available";
			if (!IsPlainName(cloudName)) return "bad cloud file name '" + cloudName + "'";
			string cloudFile = Path.Combine(ContainerPath, cloudName);
			string from = upload ? documentFile : cloudFile;
			string to = upload ? cloudFile : documentFile;
			if (!File.Exists(from)) return "no file " + (upload ? documentFile : cloudName + " in the cloud");
			try
			{
				string folder = Path.GetDirectoryName(to);
				if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
				File.Copy(from, to, true);
				return null;
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		private static void Send(string method, string message)
		{
			if (receiver == null) return;
			GameObject target = GameObject.Find(receiver);
			if (target != null) target.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
