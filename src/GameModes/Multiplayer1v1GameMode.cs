/*
 * Sets up a one-on-one multiplayer match on top of the shared hero game-mode base: the mode
 * accepts its configuration, prepares the scene and assets while the game loads, names its setup
 * sequence and builds the simulation's match data. OnConfigure has to succeed first, because
 * OnCreateMatchData reads the match id, teams and home player from the stored configuration.
 * OnLoadingGame releases menu resources, loads the stadium and ball, dresses both sides, arms
 * life-event extractors and then configures the loading screen. Multiplayer1v1GameModeConf is the
 * plain data holder the caller fills before configuring.
 */
using UnityEngine;
using GameModes;
using Utils;
using GameInputSystem;
using FacebookServices;
using LanguageSystem;
using FootballManagement;
using MatchAPI;
using SoccerDNA;
using GameStateMachine;
using LifeEvents;
using LanguageUtils;

namespace GameModes
{
    public class Multiplayer1v1GameMode : SoccerHeroBaseGameMode
    {

        /// <summary>
        /// Set by OnConfigure and null until a configuration of the right type is accepted;
        /// OnCreateMatchData depends on it.
        /// </summary>
        Multiplayer1v1GameModeConf modeConfig;

        public Multiplayer1v1GameMode()
            : base(GameModes.GameMode.MultiplayerMatch_1v1)
        {
        }

        override protected bool OnConfigure(LanveDorModeConf conf)
        {
            // The as-cast yields null for any other configuration type, so a wrong configuration
            // makes OnConfigure return false instead of throwing.
            modeConfig = conf as Multiplayer1v1GameModeConf;

            if (modeConfig != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        override protected void OnLoadingGame()
        {
            // Training and menu resource groups are released before the match HUD groups are
            // loaded further down.
            MatchResourcesManager.Instance.FlushGroup("Train");
            MatchResourcesManager.Instance.FlushGroup("Menu");
            
            GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager> (StaticConf.GameComponentsID.PlayerMenuManager).StopAnimation ();

            // The stadium layout comes from the match currently in play, so MatchPlayer must
            // already hold an active match when this runs.
            StadiumConfiguration stadiumConfiguration = StadiumConfigurator.GenerateStadiumConfiguration(MatchPlayer.GetInstance().ActiveMatchInPlay.match);

            StadiumLoaderAssistant.Instance.Load(stadiumConfiguration, true);

            // The favelas stadium always gets the dirt ball; every other stadium gets a randomly
            // chosen ball type.
            if (stadiumConfiguration.StadiumId == "Stadio_favelas")
                BallLoaderAssistant.Instance.Load("Ball_Diff_dirt");
            else
                BallLoaderAssistant.Instance.Load(StaticConf.Ball.BallType.RandomType);

            PlayerManager.Instance.Height.SetTeammatesHeight();
            PlayerManager.Instance.Hair.SetTeammatesHair();
            PlayerManager.Instance.Shirt.SetTeamShirt();
            PlayerManager.Instance.Skin.SetTeammatesSkin();

            // The opponent side is whichever team of the active match the main player does not
            // play in; only the opponent shirt setter needs it.
            Team oppTeam = MatchPlayer.GetInstance().ActiveMatchInPlay.match.TeamPlayerNotPlaysIn(ManagementDataManager.GetInstance().MainPlayer);

            PlayerManager.Instance.Height.SetOpponentsHeight();
            PlayerManager.Instance.Hair.SetOpponentsHair();
            PlayerManager.Instance.Shirt.SetOpponentShirt(oppTeam);
            PlayerManager.Instance.Skin.SetOpponentsSkin();

            // Goalkeeper shirts are set after both outfield sides are dressed.
            PlayerManager.Instance.Shirt.SetGoalkeepersShirt();

            MatchResourcesManager.Instance.LoadGroup("GameHud");
            MatchResourcesManager.Instance.LoadGroup("MatchHud");

            LifeEventsManager.Instance.EnableExtractor(StaticConf.LifeEvents.ExtractorId.Mandatory);
            LifeEventsManager.Instance.EnableExtractorByTag(65536);
            // These five timestamps are aligned for every match; one more is added depending on
            // whether the home team is a club or a national side.
            LifeEventModifiers.AlignTimestamps(new string[] { "match_timestamp","random_event_timestamp","contract_timestamp","sponsor_timestamp","convocation_timestamp" });
            if (MatchPlayer.GetInstance().ActiveMatchInPlay.match.HomeTeam.Data.Type == TeamType.Club)
                LifeEventModifiers.AlignTimestamps(new string[] { "club_match_timestamp" });
            else
                LifeEventModifiers.AlignTimestamps(new string[] { "national_match_timestamp" });

            LifeEventsManager.Instance.RestoreExaustedPages();

            UIController.Menu.LoadTextureAtlas("Game");
            UIController.Menu.UnLoadTextureAtlas("Menu");

            // The loading screen's tips behaviour is keyed by this instance's hash and receives
            // the stadium id and the hash of a background element name.
            Loading.SetBehaviour(Loader.TipsBehaviour.BehaviourID, this.GetHashCode(), "Game", stadiumConfiguration.StadiumId,
                "match_start", new int[] { "NavBarContentSharedBg".GetHashCode() }
                );
        }

        override protected void OnLoadingMenu()
        {
        }

        override protected string OnGetSetupSequence()
        {
            return "Match";
        }

        override protected void OnCreateMatchData(ref MatchDataConverter.FootballMatchData matchData)
        {
            // The incoming matchData is replaced, not edited: a fresh record is created from the
            // hash of the match id string, and ID is set to that same hash.
            matchData = MatchDataConverter.DbToSimConverter.CreateMatchData(modeConfig.matchId.GetHashCode());
            matchData.ID = modeConfig.matchId.GetHashCode();
            matchData.matchType = MatchDataConverter.FootballMatchType.RegularMatch;
            
            // Teams[0] holds the home team and Teams[1] the away team.
            MatchDataConverter.DbToSimConverter.ConvertTeamData(ref matchData.Teams[0], modeConfig.homeTeam.Data);
            MatchDataConverter.DbToSimConverter.ConvertTeamData(ref matchData.Teams[1], modeConfig.awayTeam.Data);
            
            // The home player's stored data is converted into a new simulation player and appended
            // to the home team's player list.
            MatchDataConverter.FootballPlayerData homePlayerData = new MatchDataConverter.FootballPlayerData();
            MatchDataConverter.DbToSimConverter.ConvertPlayerData(ref homePlayerData, modeConfig.homePlayer.Data);
            matchData.Teams[0].Players.Add(homePlayerData);
        }
    }

    /// <summary>
    /// Filled in by the caller before it is passed to OnConfigure; all fields are public and start
    /// unset.
    /// </summary>
    public class Multiplayer1v1GameModeConf : LanveDorModeConf
    {
        /// <summary>
        /// Its string hash becomes the simulation match id.
        /// </summary>
        public string matchId;
        public Player homePlayer;
        public Player awayPlayer;
        
        public Team homeTeam;
        public Team awayTeam;
        
        public TeamSkills homeTeamSkills;
        public TeamSkills awayTeamSkills;

        public Multiplayer1v1GameModeConf()
            : base()
        {

        }
    }
}
