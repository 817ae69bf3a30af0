/*
 * Tutorial mode: loading and match data come from the scheduled tutorial rather than a match. On
 * game load it flushes only the menu group and builds the stadium from the scheduled tutorial. It
 * picks the ball by the same stadium rule as the match mode and styles players without an opponent
 * shirt. It then loads HUD and training groups, invalidates match-related life-event timestamps,
 * swaps atlases and shows the tutorial loading screen. OnCreateMatchData converts the tutorial
 * data and marks it as a tutorial.
 */
using UnityEngine;
using StaticConf;
using Utils;
using FSMEvents;
using LifeEvents;
using FootballManagement;
using MatchDataConverter;

namespace GameModes
{
	public class TutorialGameMode : SoccerHeroBaseGameMode
    {
        /// <summary>
        /// Lets derived modes pick their own mode and group while keeping the default loading state
        /// ids.
        /// </summary>
        protected TutorialGameMode(GameMode gameMode, GameModeGroup group) :
            base(gameMode, group, DEFAULT_LOADING_GAME_STATE, DEFAULT_LOADING_MENU_STATE)
        {
        }

		public TutorialGameMode() : base(GameMode.Tutorial, GameModeGroup.Local, DEFAULT_LOADING_GAME_STATE, DEFAULT_LOADING_MENU_STATE)
		{
		}

		protected override void OnLoadingGame()
		{
			MatchResourcesManager.Instance.FlushGroup("Menu");
			
			PlayerMenuManager playerMenuConsole = GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>((uint)GameComponentsID.PlayerMenuManager);
			playerMenuConsole.StopAnimation();
			
			// stadium
			StadiumConfiguration stadiumMatchConfiguration = StadiumConfigurator.GenerateStadiumConfiguration(ScheduledTutorial.Instance.Tutorial);
			
			
			StadiumLoaderAssistant.Instance.Load(stadiumMatchConfiguration, true);
			
			// ball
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
			
			// Opponents get height and hair but no shirt, since no opponent team is resolved here.
			PlayerManager.Instance.Height.SetOpponentsHeight();
			PlayerManager.Instance.Hair.SetOpponentsHair();
			PlayerManager.Instance.Shirt.SetGoalkeepersShirt();
			
			MatchResourcesManager.Instance.LoadGroup("GameHud");
			// Loads the Train group, which the match mode flushes instead.
			MatchResourcesManager.Instance.LoadGroup("Train");
			
			// Invalidates these timestamps, where the match mode aligns them.
			LifeEventModifiers.InvalidateTimestamps(new string[] { "match_timestamp", "club_match_timestamp", "national_match_timestamp", "contract_timestamp", "sponsor_timestamp", "convocation_timestamp" });
			
			UIController.Menu.LoadTextureAtlas("Game");
			UIController.Menu.UnLoadTextureAtlas("Menu");
			
			Loading.SetBehaviour(Loader.TipsBehaviour.BehaviourID, this.GetHashCode() ,"Game", "splash-1", "tutorial_start");
		}

		protected override void OnLoadingMenu()
		{
		}

		protected override string OnGetSetupSequence()
		{
			return "Tutorial";
		}


        protected override void OnCreateMatchData(ref FootballMatchData matchData)
        {
            ScheduledTutorial.ScheduledTutorialData tutorialData = GetScheduledTutorialData();
            // The ref argument is overwritten by the conversion; any incoming value is discarded.
            matchData = DbToSimConverter.ConvertTutorialData(tutorialData);
            matchData.matchType = FootballMatchType.Tutorial;
         }


        //Stub method inteded for override by derived classes
        protected virtual ScheduledTutorial.ScheduledTutorialData GetScheduledTutorialData()
        {
            // Overriding this changes only the match data; OnLoadingGame reads
            // ScheduledTutorial.Instance.Tutorial directly for the stadium.
            return  ScheduledTutorial.Instance.Tutorial;
        }
    }
}
