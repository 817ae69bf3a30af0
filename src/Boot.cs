using System;
using UnityEngine;
using UIMenu;

/// <summary>
/// The game's start: the services the menus use, the UI root with the menu and one object per
/// menu content (named after its class), then the first screen, the match selector.
/// </summary>
public class Boot : MonoBehaviour
{
    readonly ActionMonitor actionMonitor = new ActionMonitor();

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

        // A match's end completes the main player's match; the ticket quest follows the match.
        FSM.Instance.OnEnteringState += OnEnteringState;

        UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfMatchSelector);
    }

    void OnDestroy()
    {
        FSM.Instance.OnEnteringState -= OnEnteringState;
    }

    /// <summary>
    /// A running ticket quest shows its checklist in the match, which the action monitor keeps up
    /// to date. At the match's end the quest pays its tickets (when met), the main player completes
    /// the match in play (the offers count it down) and the offers now due are made: the discount,
    /// and a ticket quest for the next match.
    /// </summary>
    void OnEnteringState(string state)
    {
        TicketQuestEventManager quests = TicketQuestEventManager.GetInstance();
        TicketQuestMenuContent checklist = UIController.Menu.GetMenuContent<TicketQuestMenuContent>("TicketQuestMenuContent".GetHashCode());
        if (state == StaticConf.FSM.States.MatchStart && quests.HasGenerateTicketQuest())
        {
            UIController.Menu.ShowContents(checklist.ContentId);
            actionMonitor.Start(GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents), checklist.OnEventReceived);
        }
        else if (state == StaticConf.FSM.States.MatchEnd)
        {
            actionMonitor.Stop();
            if (quests.HasGenerateTicketQuest())
            {
                ShowMessage(quests.QuestSuccess() ? "TicketQuestSuccess" : "TicketQuestFailed");
                quests.AddReward();
            }
            FootballManagement.ManagementDataManager.GetInstance().MainPlayer.CompleteMatch(FootballManagement.MatchSimulationType.Played,
                FootballManagement.MatchPlayer.GetInstance().ActiveMatchInPlay.match);
            if (DiscountManager.GetInstance().CanGenerateDiscount()) DiscountManager.GetInstance().GenerateDiscount();
            if (quests.CanGenerateTicketQuest())
            {
                ITicketQuest quest = quests.GetTicketQuest();
                checklist.Init(quest);
                ShowMessage(LanguageLabelManager.Instance().GetText("TicketQuestPretestTitle") + ": " + quest.GetShortQuestTitle());
            }
        }
    }

    static void ShowMessage(string text)
    {
        UIController.Menu.ShowPopup("PopupContentOk".GetHashCode(), new PopupMessageOkParam { message = LanguageLabelManager.Instance().GetText(text) });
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
