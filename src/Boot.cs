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
        // Multiplayer: the device's push token (the session sends it once connected); the Facebook
        // layer and the multiplayer controller are made on first use.
        PushNotification.Instance.Register();

        GameObject uiRoot = new GameObject("UIRoot", typeof(UIRoot), typeof(UIController));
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
}
