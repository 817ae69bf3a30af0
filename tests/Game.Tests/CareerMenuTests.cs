/*
 * Drives the game host through its career menus and checks the printed screens. Each test sends a
 * script of commands through HostRun. Its result is split at the host prompt, so index 0 is the
 * start-up output and index i is what followed the i-th command, and the asserts pick screens by
 * those indices. A run given null gets a fresh data folder. Tests that reuse a folder across two
 * runs, or seed its PlayerPrefs.txt first, check what the game reads back. The sidebar test
 * instead builds components in this process, reads their private labels and restores the player
 * stats afterwards.
 */
using System.Collections.Generic;
using GameServer;
using Xunit;

/// <summary>
/// The career menus run from the start, each run with its own data folder unless one is shared.
/// </summary>
public class CareerMenuTests
{
    /// <summary>
    /// Path prefixes of the closet's inventory manager and the personal coach shop, joined with
    /// object names in send and hover commands.
    /// </summary>
    const string Closet = "UIRoot/PageUIInventoryClosetContent/inventoryManager/";
    const string Coach = "UIRoot/PageStaffPersonalCoachContent/shopContent/";

    /// <summary>
    /// Runs one host game as prova1 with its own StandInServer; a null data folder makes HostRun
    /// create a new one. The finally stops the server even when HostRun.Game throws on a non-zero
    /// host exit.
    /// </summary>
    static List<string> Game(string data, params string[] commands)
    {
        StandInServer server = StandInServer.Start();
        try
        {
            return HostRun.Game(server, "prova1", data, commands);
        }
        finally
        {
            server.Stop();
        }
    }

    /// <summary>
    /// Commands 2, 4, 7 and 9 are the screens read below. Money starts at 1500: the level 1 buy at
    /// 160 leaves 1340, the level 2 buy at 620 leaves 720, and the third buy shows the popup
    /// instead of spending.
    /// </summary>
    [Fact]
    public void StaffLevelsCostMoreEachLevelUntilTheMoneyRunsOut()
    {
        List<string> run = Game(null, "send UIRoot/NavBarContentHome/navBar/NavBar-Staff OnClick", "screen",
            "send " + Coach + "buttonBuyMoney OnClick", "screen",
            "send " + Coach + "buttonBuyMoney OnClick", "send " + Coach + "buttonBuyMoney OnClick", "screen",
            "send UIRoot/PopupContentChooseMenu/yesButton OnClick", "screen");
        Assert.Contains("label PersonalCoach: Personal coach: 0", run[2]);
        Assert.Contains("label label: 160", run[2]);
        Assert.Contains("label PersonalCoach: Personal coach: 1", run[4]);
        Assert.Contains("label moneyLabel: 1340", run[4]);
        Assert.Contains("label label: 620", run[4]);
        // Level 3 costs 1.4K: not enough money, the popup offers the shop.
        Assert.Contains("label PersonalCoach: Personal coach: 2", run[7]);
        Assert.Contains("label moneyLabel: 720", run[7]);
        Assert.Contains("You haven't got enough money. Go to the shop?", run[7]);
        // Command 8 answers yes in the popup, and screen 9 shows the shop's navigation content.
        Assert.Contains("[content] NavBarContentShop", run[9]);
    }

    /// <summary>
    /// Three gold buys reach level 3 (screen 5), where the next level is locked until level 6. A
    /// fourth gold buy and a money buy then change neither the level nor the 1500 money (screen 8).
    /// </summary>
    [Fact]
    public void ALockedStaffLevelSaysWhyAndCannotBeBought()
    {
        List<string> run = Game(null, "send UIRoot/NavBarContentHome/navBar/NavBar-Staff OnClick",
            "send " + Coach + "buttonBuyGold OnClick", "send " + Coach + "buttonBuyGold OnClick", "send " + Coach + "buttonBuyGold OnClick", "screen",
            "send " + Coach + "buttonBuyGold OnClick", "send " + Coach + "buttonBuyMoney OnClick", "screen");
        Assert.Contains("label PersonalCoach: Personal coach: 3", run[5]);
        Assert.Contains("label labelItemValue: Locked: reach level 6", run[5]);
        Assert.Contains("label PersonalCoach: Personal coach: 3", run[8]);
        Assert.Contains("label moneyLabel: 1500", run[8]);
    }

    [Fact]
    public void TheSidebarSaysWhyATiredOrInjuredPlayerIsNotPicked()
    {
        // The stats belong to an instance in this test process, not in a host, so their energy and
        // injury are saved here and written back in the finally even if an assert fails;
        // EngineLoop.Reset brackets the whole test.
        FootballManagement.PlayerStats stats = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.Stats;
        int energy = stats.energy, injury = stats.injuryLevel;
        UnityEngine.EngineLoop.Reset();
        try
        {
            Assert.Equal("REGULAR", Reason());
            stats.energy = 10;
            Assert.Equal("YOUR ENERGY IS TOO LOW TO BE CALLED UP", Reason());
            // Energy is restored before the injury is set, so the injury message is checked on its
            // own.
            stats.energy = energy;
            stats.injuryLevel = 2;
            Assert.Equal("YOU ARE INJURED AND CAN'T BE CALLED UP (2 WEEKS)", Reason());
            // Healed again, the button is back to its own title as well as to green.
            UISidebarMultiplayer sidebar = new UnityEngine.GameObject("multiplayerSidebar").AddComponent<UISidebarMultiplayer>();
            UILabelLocalized button = Run.Field<UILabelLocalized>(sidebar, "labelButton");
            // The button gets the Multiplayer-PlayMatch key, whose title is the Play expected once
            // the injury is cleared; RefreshInfo with PLAY_MATCH shows NOT PICKED while it lasts.
            button.setKey("Multiplayer-PlayMatch");
            sidebar.RefreshInfo(UISidebarMultiplayer.INFO.PLAY_MATCH);
            Assert.Equal("NOT PICKED", button.text);
            stats.injuryLevel = injury;
            sidebar.RefreshInfo(UISidebarMultiplayer.INFO.PLAY_MATCH);
            Assert.Equal("Play", button.text);
        }
        finally
        {
            stats.energy = energy;
            stats.injuryLevel = injury;
            UnityEngine.EngineLoop.Reset();
        }
    }

    /// <summary>
    /// A new sidebar is created on each call, and its private covocationInfo label is read through
    /// Run.Field.
    /// </summary>
    static string Reason()
    {
        UISidebarInfo sidebar = new UnityEngine.GameObject("sidebar").AddComponent<UISidebarInfo>();
        return Run.Field<UILabel>(sidebar, "covocationInfo").text;
    }

    /// <summary>
    /// The server and the data folder are made here rather than through Game, because the folder
    /// must be seeded before the host starts. PlayerPrefs.txt holds one line per key: i, the key
    /// and its value, separated by tabs.
    /// </summary>
    [Fact]
    public void AfterTheCountedMatchesADiscountHalvesAStaffPrice()
    {
        StandInServer server = StandInServer.Start();
        string data = HostRun.NewDataFolder();
        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(data, "StandInGame"));
        // One match to the next discount offer.
        System.IO.File.WriteAllText(System.IO.Path.Combine(data, "StandInGame", "PlayerPrefs.txt"), "i\tsaveMatchRemain\t1\ni\tsaveMatchTicketOfferRemain\t9\n");
        try
        {
            // SignIn is joined into one newline-separated block so it can sit inside the script
            // below, which is split at each newline back into single commands.
            string signIn = string.Join("\n", HostRun.SignIn);
            // prova2 signs in through a host run of its own before prova1's game.
            HostRun.Play(server, "prova2");
            // Money spent down to 320: the offer goes to what the player can't afford.
            List<string> run = HostRun.Game(server, "prova1", data, ("send UIRoot/NavBarContentHome/navBar/NavBar-Staff OnClick\n" +
                "send " + Coach + "buttonBuyMoney OnClick\nsend " + Coach + "buttonBuyMoney OnClick\n" + signIn + "\n" +
                "send UIRoot/PageMultiplayerSideBarMC/multiplayerSidebar OnBuyDrinkPressed\nsend UIRoot/PageMultiplayerSideBarMC/multiplayerSidebar OnBuyDrinkPressed\n" +
                "send UIRoot/PageMultiplayerMenuContent OnRandomOpponentClick\nsend \"UIRoot/MultiplayerGameModeMC/uiGameModes/elemPrefab(Clone)\" OnPressed\n" +
                "send UIRoot/PageMultiplayerSideBarMC/multiplayerSidebar OnPressed\nframes 4600\nsend UIRoot/StatBarBackButtonMenuContent/backButton OnClick\n" +
                "send UIRoot/NavBarContentHome/navBar/NavBar-Staff OnClick\nsend " + Coach + "buttonBuyMoney OnClick\nsend UIRoot/PopupContentChooseMenu/yesButton OnClick\n" +
                "send UIRoot/NavBarContentShop/navBar/NavBar-Mentor OnClick\nscreen").Split('\n'));
            // The last part is what the final screen printed on the mentor tab. Money: 1500 − 160
            // − 620 for two coach levels, then two drinks at 200 each (1500 − 1300 in the drink
            // test), gives 320. The discounted 470 is half of the old 940.
            string mentor = run[run.Count - 1];
            Assert.Contains("label moneyLabel: 320", mentor);
            Assert.Contains("label labelDiscount: 50%", mentor);
            Assert.Contains("label label: 470", mentor);
            Assert.Contains("label oldPriceMoney: 940", mentor);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void OptionsAreKeptAfterARestart()
    {
        // Both runs use the same data folder, so the second host reads what the first one set:
        // volume 0.3 prints as 0.30, and GameFX, which was not touched, reads off.
        string data = HostRun.NewDataFolder();
        Game(data, "send UIRoot/NavBarContentHome/navBar/NavBar-Options OnClick",
            "send UIRoot/OptionsMenuContent/MainVolume set_value 0.3", "send UIRoot/OptionsMenuContent/MusicCheckbox OnClick",
            "send UIRoot/OptionsMenuContent/VibrationCheckbox OnClick", "send UIRoot/NavBarContentHome/navBar/NavBar-Staff OnClick");
        List<string> run = Game(data, "send UIRoot/NavBarContentHome/navBar/NavBar-Options OnClick", "screen");
        Assert.Contains("slider MainVolume (UIRoot/OptionsMenuContent/MainVolume): 0.30", run[2]);
        Assert.Contains("toggle MusicCheckbox (UIRoot/OptionsMenuContent/MusicCheckbox): on", run[2]);
        Assert.Contains("toggle VibrationCheckbox (UIRoot/OptionsMenuContent/VibrationCheckbox): off", run[2]);
        Assert.Contains("toggle GameFXCheckbox (UIRoot/OptionsMenuContent/GameFXCheckbox): off", run[2]);
    }

    [Fact]
    public void AnAchievementReachedComesFirstAndCompleted()
    {
        // The shared folder lets the second run see the achievement state saved by the first;
        // screens 2 and 6 are the achievements page before and after the coach buy.
        string data = HostRun.NewDataFolder();
        List<string> run = Game(data, "send UIRoot/NavBarContentHome/navBar/NavBar-Achievements OnClick", "screen",
            "send UIRoot/NavBarContentHome/navBar/NavBar-Staff OnClick", "send " + Coach + "buttonBuyMoney OnClick",
            "send UIRoot/NavBarContentHome/navBar/NavBar-Achievements OnClick", "screen");
        Assert.Contains("label titleLabel: Personal coaching\n  label descriptionLabel: Hire a personal coach.\n  label stateLabel: To do", run[2]);
        // The row updates as the game reports the progress...
        Assert.Contains("label titleLabel: Personal coaching\n  label descriptionLabel: Hire a personal coach.\n  label stateLabel: Completed", run[6]);
        // ...and the next time the page lists it first, with the completed ones.
        run = Game(data, "send UIRoot/NavBarContentHome/navBar/NavBar-Achievements OnClick", "screen");
        // The row directly after the page's content header is the first one listed.
        Assert.Contains("[content] PageAchievementContent (UIRoot/PageAchievementContent)\n  label titleLabel: Personal coaching", run[2]);
    }

    [Fact]
    public void ClosetItemsAreEquippedUnequippedAndSwapped()
    {
        // The item in the first cell of the inventory grid, which screen 5 shows as the blue
        // kinesio tape once equipped.
        string tape = Closet + "m_inventoryGrid/m_itemCellPrefab(Clone)/m_itemPrefab(Clone)";
        // Each drag is a drag start on an item, a hover over the target, and a drag end on the
        // same item. Screens 5, 9 and 13 follow the three drags: onto equipped cell #3, back to
        // the first inventory cell, and inventory item #2 dropped on the first equipped item.
        List<string> run = Game(null, "send UIRoot/NavBarContentHome/navBar/NavBar-Closet OnClick",
            "send " + tape + " OnDragStart", "hover " + Closet + "m_equippedGrid/m_itemCellPrefab(Clone)#3", "send " + tape + " OnDragEnd", "screen",
            "send " + Closet + "m_equippedGrid/m_itemCellPrefab(Clone)#3/m_itemPrefab(Clone) OnDragStart",
            "hover " + Closet + "m_inventoryGrid/m_itemCellPrefab(Clone)", "send " + Closet + "m_equippedGrid/m_itemCellPrefab(Clone)#3/m_itemPrefab(Clone) OnDragEnd", "screen",
            "send \"" + Closet + "m_inventoryGrid/m_itemCellPrefab(Clone)#2/m_itemPrefab(Clone)\" OnDragStart",
            "hover " + Closet + "m_equippedGrid/m_itemCellPrefab(Clone)/m_itemPrefab(Clone)", "send \"" + Closet + "m_inventoryGrid/m_itemCellPrefab(Clone)#2/m_itemPrefab(Clone)\" OnDragEnd", "screen");
        Assert.Contains("m_equippedGrid/m_itemCellPrefab(Clone)#3/m_itemPrefab(Clone)): item_kinesio_blue", run[5]);
        Assert.Contains("label nameLabel: Blue kinesio tape", run[5]);
        Assert.Contains("label actionLabel: Take off", run[5]);
        Assert.Contains("m_inventoryGrid/m_itemCellPrefab(Clone)/m_itemPrefab(Clone)): item_kinesio_blue", run[9]);
        // The pro boots dropped on the classic ones (the item, in its cell) take their place.
        Assert.Contains("m_equippedGrid/m_itemCellPrefab(Clone)/m_itemPrefab(Clone)): item_shoes_pro", run[13]);
        Assert.Contains("m_inventoryGrid/m_itemCellPrefab(Clone)#2/m_itemPrefab(Clone)): item_shoes_classic", run[13]);
    }

    [Fact]
    public void ADrinkBoughtWithMoneyRestoresEnergy()
    {
        StandInServer server = StandInServer.Start();
        try
        {
            // Screen 1 is the start, before multiplayer opens. Screens 4, 6 and 8 show the drink
            // count at 2, at 3 after a buy that takes 200 of the 1500 money, and at 2 after one is
            // used. After the back button, screen 10 shows energy raised from 80 to 100.
            List<string> run = HostRun.Game(server, "prova1", null, "screen",
                "send UIRoot/NavBarContentHome/navBar/NavBar-Multiplayer OnClick", "send UIRoot/PageMultiplayerLoginMC OnFacebookLoginClick", "screen",
                "send UIRoot/PageMultiplayerSideBarMC/multiplayerSidebar OnBuyDrinkPressed", "screen",
                "send UIRoot/PageMultiplayerSideBarMC/multiplayerSidebar OnUseDrinkPressed", "screen",
                "send UIRoot/StatBarBackButtonMenuContent/backButton OnClick", "screen");
            Assert.Contains("label inGameEnergyLabel: 80", run[1]);
            Assert.Contains("label countLabel: 2", run[4]);
            Assert.Contains("label countLabel: 3", run[6]);
            Assert.Contains("label moneyLabel: 1300", run[6]);
            Assert.Contains("label countLabel: 2", run[8]);
            Assert.Contains("label inGameEnergyLabel: 100", run[10]);
        }
        finally
        {
            server.Stop();
        }
    }
    [Fact]
    public void ATicketQuestIsOfferedAfterTheCountedMatchesAndMetByScoring()
    {
        // Each of the four rounds below starts a match against a random opponent and sends two
        // presses and two goal triggers with the ball. It then runs 4600 frames and takes a
        // screen.
        StandInServer server = StandInServer.Start();
        string data = HostRun.NewDataFolder();
        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(data, "StandInGame"));
        // Three matches to the next ticket offer, no discount offer due.
        System.IO.File.WriteAllText(System.IO.Path.Combine(data, "StandInGame", "PlayerPrefs.txt"), "i\tsaveMatchTicketOfferRemain\t3\ni\tsaveMatchRemain\t0\n");
        try
        {
            HostRun.Play(server, "prova2");
            List<string> commands = new List<string>(HostRun.SignIn);
            for (int i = 0; i < 4; i++)
            {
                commands.AddRange(new[] { "send UIRoot/PageMultiplayerMenuContent OnRandomOpponentClick",
                    "send \"UIRoot/MultiplayerGameModeMC/uiGameModes/elemPrefab(Clone)\" OnPressed", "send UIRoot/PageMultiplayerSideBarMC/multiplayerSidebar OnPressed",
                    "send GameplayManager/SphereTouchDetector OnPress true", "send Stadio_street/Goal OnTriggerEnter Ball",
                    "send GameplayManager/SphereTouchDetector OnPress true", "send Stadio_street/Goal OnTriggerEnter Ball", "frames 4600", "screen" });
            }
            List<string> run = HostRun.Game(server, "prova1", data, commands.ToArray());
            // Only parts whose text begins with screen are kept, so screens[k] is the screen after
            // match k + 1. With the counter seeded at 3, no quest shows after match 2, the quest
            // asking for 2 goals shows after match 3, and match 4's two goals meet it.
            List<string> screens = run.FindAll(part => part.StartsWith("screen"));
            Assert.DoesNotContain("Ticket quest", screens[1]);
            Assert.Contains("label messageLabel: Ticket quest: Goals: 2", screens[2]);
            Assert.Contains("label messageLabel: Ticket quest met: here are your event tickets!", screens[3]);
        }
        finally
        {
            server.Stop();
        }
    }
}
