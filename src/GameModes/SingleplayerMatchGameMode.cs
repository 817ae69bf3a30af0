/*
 * Loads and describes a local match. The base runs OnLoadingGame when the FSM enters the
 * loading-game state. The method frees training and menu resources, builds the stadium, picks a
 * ball, and styles teammates, opponents and goalkeepers. It then loads the HUD groups, enables
 * life-event extractors and aligns their timestamps, swaps texture atlases and sets the loading
 * screen. OnCreateMatchData converts the active match into simulation data marked as a regular
 * match. Derived modes can change either source by overriding GetActiveMatchInPlay or
 * GetStadiumConfiguration.
 */
using System;
using FootballManagement;
using LifeEvents;
using StaticConf;
using UnityEngine;

using MatchDataConverter;

namespace GameModes
{
    public class SingleplayerMatchGameMode : SoccerHeroBaseGameMode
    {
		/// <summary>
		/// Lets derived modes choose their own mode and group while keeping the default loading
		/// state ids.
		/// </summary>
		protected SingleplayerMatchGameMode(GameMode gameMode, GameModeGroup group) :
			base(gameMode, group, DEFAULT_LOADING_GAME_STATE, DEFAULT_LOADING_MENU_STATE)
		{
		}

		public SingleplayerMatchGameMode() : base(GameMode.SingleplayerMatch, GameModeGroup.Local, DEFAULT_LOADING_GAME_STATE, DEFAULT_LOADING_MENU_STATE)
        {
        }

		protected override void OnLoadingGame()
		{
			// Training and menu groups are flushed here, before the match HUD groups are loaded
			// further down.
			MatchResourcesManager.Instance.FlushGroup("Train");
			MatchResourcesManager.Instance.FlushGroup("Menu");
			
			PlayerMenuManager playerMenuManager = GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>((uint)GameComponentsID.PlayerMenuManager);
			playerMenuManager.StopAnimation();
			
			// Virtual, so the online match mode supplies a stadium built from the player's and
			// opponent's teams.
			StadiumConfiguration stadiumMatchConfiguration = GetStadiumConfiguration();
			
			StadiumLoaderAssistant.Instance.Load(stadiumMatchConfiguration, true);
			
			// The favelas stadium always gets the dirt ball; every other stadium gets a random
			// type.
			if (stadiumMatchConfiguration.StadiumId == "Stadio_favelas")
			{
				BallLoaderAssistant.Instance.Load("Ball_Diff_dirt");
			}
			else
			{
				BallLoaderAssistant.Instance.Load(StaticConf.Ball.BallType.RandomType);
			}

			PlayerManager.Instance.Height.SetTeammatesHeight();
			PlayerManager.Instance.Hair.SetTeammatesHair();
			PlayerManager.Instance.Shirt.SetTeamShirt();
			PlayerManager.Instance.Skin.SetTeammatesSkin();
			
			
			
			// Resolved relative to the main player; only the opponents' shirt depends on it.
			Team opponentTeam = MatchPlayer.GetInstance().ActiveMatchInPlay.match.TeamPlayerNotPlaysIn(ManagementDataManager.GetInstance().MainPlayer);
			
			PlayerManager.Instance.Height.SetOpponentsHeight();
			PlayerManager.Instance.Hair.SetOpponentsHair();
			PlayerManager.Instance.Shirt.SetOpponentShirt(opponentTeam);
			PlayerManager.Instance.Skin.SetOpponentsSkin();

			PlayerManager.Instance.Shirt.SetGoalkeepersShirt();
			
			MatchResourcesManager.Instance.LoadGroup("GameHud");
			MatchResourcesManager.Instance.LoadGroup("MatchHud");
			
			LifeEvents.LifeEventsManager.Instance.EnableExtractor(StaticConf.LifeEvents.ExtractorId.Mandatory);
			LifeEvents.LifeEventsManager.Instance.EnableExtractorByTag(65536);
			
			// Timestamps common to every match are aligned first. The line below picks the club or
			// national one from the home team's type.
			LifeEventModifiers.AlignTimestamps(new string[] { "match_timestamp", "random_event_timestamp", "contract_timestamp", "sponsor_timestamp", "convocation_timestamp" });
			
			if (MatchPlayer.GetInstance().ActiveMatchInPlay.match.HomeTeam.Data.Type == TeamType.Club)
			{
				LifeEventModifiers.AlignTimestamps(new string[] { "club_match_timestamp" });
			}
			else
			{
				LifeEventModifiers.AlignTimestamps(new string[] { "national_match_timestamp" });
			}
			
			// Runs after the timestamp alignment, so restored pages see the aligned values.
			LifeEventsManager.Instance.RestoreExaustedPages();
			
			UIController.Menu.LoadTextureAtlas("Game");
			UIController.Menu.UnLoadTextureAtlas("Menu");
			
			// The loading screen is keyed by this instance's hash and given the stadium id, so it
			// matches the stadium just loaded.
			Loading.SetBehaviour(Loader.TipsBehaviour.BehaviourID, this.GetHashCode(), "Game", stadiumMatchConfiguration.StadiumId, "match_start", "NavBarContentSharedBg".GetHashCode());
		}
		
		protected override void OnLoadingMenu()
		{
		}

        protected override string OnGetSetupSequence()
        {
            return "Match";
        }


        /// <summary>
        /// The ref argument is overwritten with a fresh conversion, so whatever the caller passed
        /// in is discarded.
        /// </summary>
        protected override void OnCreateMatchData(ref FootballMatchData matchData)
        {
            MatchInPlayManagementData matchInPlayManagementData = GetActiveMatchInPlay();

            matchData = DbToSimConverter.ConvertManagementData(matchInPlayManagementData);
            matchData.matchType = FootballMatchType.RegularMatch;
        }

        //Stub method inteded for override by derived classes
        protected virtual MatchInPlayManagementData GetActiveMatchInPlay()
        {
            // Derived modes can return another match here; OnCreateMatchData converts whatever
            // this returns.
            return MatchPlayer.GetInstance().ActiveMatchInPlay;
        }

        //Stub method inteded for override by derived classes
        protected virtual StadiumConfiguration GetStadiumConfiguration()
        {
            return StadiumConfigurator.GenerateStadiumConfiguration(MatchPlayer.GetInstance().ActiveMatchInPlay.match);
        }
    }
}
