using System;
using UnityEngine;
using UIMenu;

/// <summary>
/// The game's start: the services the menus use, the UI root with the menu and one object per
/// menu content (named after its class), then the first screen, the match selector.
/// </summary>
public class Boot : MonoBehaviour
{
    void Awake()
    {
        // Services and data the menu contents use from their InternalInitialize go here, before
        // the UI is made (social, multiplayer controller, career data, ...).
        FootballManagement.ManagementDataManager.GetInstance();
        gameObject.AddComponent<GameLogic.GameTimerHUB>();
        // The game: its components and play (GameplayManager), the state machine's modes.
        new GameObject(StaticConf.InstancesNames.GameplayManager, typeof(GameplayComponents), typeof(GameplayManager));
        GameModes.LanveDorModeLauncher.Instance.Init();
        // Multiplayer: the device's push token (the session sends it once connected); the Facebook
        // layer and the multiplayer controller are made on first use.
        PushNotification.Instance.Register();
        // Career: the achievements service, and the offers that completed matches count down
        // (their countdowns as saved), before the shop pages register their items.
        AchievementsTool.Instance.Connect();
        DiscountManager.GetInstance().Initialize();
        DiscountManager.GetInstance().DoLoad();
        TicketQuestEventManager.GetInstance().Initialize();
        TicketQuestEventManager.GetInstance().DoLoad();
        // The sound channels of the options.
        new GameObject("Music", typeof(MusicAudioSource)).transform.SetParent(transform, false);
        new GameObject("GameFX", typeof(GameFXAudioSource)).transform.SetParent(transform, false);
        new GameObject("Stadium", typeof(StadiumAudioSource)).transform.SetParent(transform, false);

        // The scene's cameras: the game's (Camera.main) and, under the UI root, the UI's event camera.
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        GameObject uiRoot = new GameObject("UIRoot", typeof(UIRoot), typeof(UIController));
        new GameObject("UICamera", typeof(Camera), typeof(UICamera)).transform.SetParent(uiRoot.transform, false);
        // The in-game HUD follows the game's start states; the shot-power gauge waits for a shot.
        uiRoot.AddComponent<InGameMenuConfigurator>();
        new GameObject("GaugeSystem", typeof(GaugeSystem)).transform.SetParent(uiRoot.transform, false);
        Type[] types = typeof(Boot).Assembly.GetTypes();
        Array.Sort(types, (a, b) => string.CompareOrdinal(a.Name, b.Name));
        foreach (Type type in types)
        {
            if (!type.IsSubclassOf(typeof(IMenuContent)) || type.IsAbstract) continue;
            GameObject content = new GameObject(type.Name);
            content.transform.SetParent(uiRoot.transform, false);
            content.AddComponent(type);
        }

        UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfMatchSelector);
    }

    /// <summary>
    /// The career's saved parts are written when the game goes to the background or quits.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused) SaveCareer();
    }

    void OnApplicationQuit()
    {
        SaveCareer();
        AchievementsTool.Instance.Disconnect();
    }

    static void SaveCareer()
    {
        foreach (SmSaver saver in new SmSaver[] { DiscountManager.GetInstance(), TicketQuestEventManager.GetInstance() })
        {
            saver.DoSave("Career");
        }
    }
}
