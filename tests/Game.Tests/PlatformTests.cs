/*
 * Drives three platform features through EngineLoop and direct calls. The shirt-number bake is a
 * button click checked by its log line, iCloud is one save and two restores in throwaway folders,
 * and Android notifications are plain scheduling calls. The first two tests reset EngineLoop
 * before and after, since it is one static world; the notification test instead clears all
 * notifications at its start and end.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The platform parts through the calls their owners make: the shirt-number bake from its test
/// screen, iCloud back-up and restore, Android local notifications.
/// </summary>
public class PlatformTests
{
    [Fact]
    public void TheNumberButtonBakesAShirtNumberForThePlayer()
    {
        EngineLoop.Reset();
        try
        {
            // CreateTestnumbake builds the test screen and must report success before the loop
            // runs it.
            Assert.True(Program.CreateTestnumbake());
            EngineLoop.RunUntilIdle();
            EngineLoop.ClickButton("NUMBER");
            EngineLoop.RunUntilIdle();
            // LastClick confirms the click landed on a button.
            Assert.Equal(ClickOutcome.Clicked, EngineLoop.LastClick);
            // The baked texture reaches the player's configuration.
            Assert.Contains(Debug.TakeLog(), l => l.StartsWith("[PlayerConfiguration] playerConf shirt number texture"));
        }
        finally
        {
            EngineLoop.Reset();
        }
    }

    [Fact]
    public void ABackUpIsRestoredAndATamperedListIsRefused()
    {
        // A unique folder under temp keeps runs apart; the finally deletes it with all its
        // contents.
        string root = Path.Combine(Path.GetTempPath(), "icloud-test-" + Guid.NewGuid().ToString("N"));
        EngineLoop.Reset();
        try
        {
            EngineLoop.PersistentDataPath = Path.Combine(root, "data");
            Directory.CreateDirectory(EngineLoop.PersistentDataPath);
            // The saved data is one PlayerPrefs.txt line, compared exactly after the restore.
            File.WriteAllText(Path.Combine(EngineLoop.PersistentDataPath, "PlayerPrefs.txt"), "i\tlevel\t4\n");
            Plugins.ICloudDocuments.ContainerPath = Path.Combine(root, "cloud");
            // The Inspector hook sets the iCloudObject's savePath from Resources while the object
            // below is built, and is cleared right after so later components are untouched.
            EngineLoop.Inspector = c => { if (c is iCloudObject) Run.SetField(c, "savePath", Resources.Load<iCloudSavePath>("iCloud/iCloudSavePath")); };
            new GameObject("x", typeof(iCloudObject), typeof(iCloudCallback));
            EngineLoop.Inspector = null;
            // Create comes before SaveToCloud, and the save lands under ContainerPath.
            iCloudObject.Instance.Create();
            iCloudObject.Instance.SaveToCloud();
            EngineLoop.RunUntilIdle();

            // Restore into an empty data folder.
            EngineLoop.PersistentDataPath = Path.Combine(root, "restored");
            Directory.CreateDirectory(EngineLoop.PersistentDataPath);
            // Null means the completion callback never fired; Assert.True and Assert.False both
            // fail on null, so each check also proves the callback ran.
            bool? restored = null;
            iCloudObject.Instance.LoadFromCloudCompleted += ok => restored = ok;
            iCloudObject.Instance.LoadFromCloud();
            EngineLoop.RunUntilIdle();
            Assert.True(restored);
            Assert.Equal("i\tlevel\t4\n", File.ReadAllText(Path.Combine(EngineLoop.PersistentDataPath, "PlayerPrefs.txt")));

            // A list naming a path outside the data folder is refused and nothing is written.
            string list = Directory.GetFiles(Plugins.ICloudDocuments.ContainerPath, "SaveGameList*", SearchOption.AllDirectories)[0];
            // Renaming the entry to ../evil points it one level above the data folder. From
            // root/tampered it would resolve to root/evil.txt, the file checked below.
            File.WriteAllText(list, File.ReadAllText(list).Replace("PlayerPrefs", "../evil"));
            EngineLoop.PersistentDataPath = Path.Combine(root, "tampered");
            Directory.CreateDirectory(EngineLoop.PersistentDataPath);
            restored = null;
            iCloudObject.Instance.LoadFromCloud();
            EngineLoop.RunUntilIdle();
            Assert.False(restored);
            Assert.False(File.Exists(Path.Combine(root, "evil.txt")));
        }
        finally
        {
            EngineLoop.Reset();
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public void LocalNotificationsAreScheduledReplacedAndCleared()
    {
        // Clearing first removes alarms left by earlier runs.
        LocalNotificationAndroid.Instance.ClearAll();
        LocalNotificationAndroid.Instance.SetNotificationAlarm(1, "Energy", "Your energy is full", "icon", 60);
        LocalNotificationAndroid.Instance.SetNotificationAlarm(2, "Match", "Your match is ready", "icon", 3600);
        // Reusing id 1 schedules over the first Energy alarm.
        LocalNotificationAndroid.Instance.SetNotificationAlarm(1, "Energy", "Again", "icon", 120);
        // The calls reach the plug-in (a missing Java method throws) through the handler made once.
        Assert.NotNull(Run.Field<AndroidJavaObject>(LocalNotificationAndroid.Instance, "notificationManagerAndroid"));
        // Cleared at the end so no alarms outlive the test.
        LocalNotificationAndroid.Instance.ClearAll();
    }
}
