/*
 * Prepares a local enhanced-training session. When the game loads, it builds a stadium from the
 * scheduled enhanced-training data and loads it. It then swaps menu resources and texture atlases
 * for game and training ones, dresses both teams, loads a random ball and sets the loading screen.
 * Match data is then built from the scheduled training data and always marked as a Training match,
 * and setup runs the "Train" sequence. Subclasses can pass another mode and group through the
 * protected constructor and redirect the match data through GetScheduledTrainingData.
 */
using UnityEngine;
using Utils;
using StaticConf;
using LifeEvents;

namespace GameModes
{
	public class EnhancedTrainingGameMode : SoccerHeroBaseGameMode
	{
		protected EnhancedTrainingGameMode( GameMode gameMode, GameModeGroup group ) 
			: base( gameMode, group, "loading_game_mode", "loading_game_menu")
		{
		}
		
		public EnhancedTrainingGameMode() 
			: base( GameMode.EnhancedTraining, GameModeGroup.Local, "loading_game_mode", "loading_game_menu")
		{
		}
		
		protected override void OnLoadingGame()
		{
			// The stadium comes from CurrentEnhancedData, not from GetScheduledTrainingData, so an
			// override of that method changes the match data but not the stadium.
			FootballManagement.StadiumConfiguration stadiumConfig = FootballManagement.StadiumConfigurator.GenerateStadiumConfiguration(ScheduledEnhancedTraining.Instance.CurrentEnhancedData);
			
			// Loading stadium
			StadiumLoaderAssistant.Instance.Load(stadiumConfig,true);
			MatchResourcesManager.Instance.LoadGroup("GameHud");
			MatchResourcesManager.Instance.LoadGroup("Train");			
			
			GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(GameComponentsID.PlayerMenuManager).StopAnimation();
			MatchResourcesManager.Instance.FlushGroup("Menu");
			
			PlayerManager.Instance.Height.SetTeammatesHeight();	
			PlayerManager.Instance.Hair.SetTeammatesHair();
			PlayerManager.Instance.Shirt.SetTeamShirt();
			PlayerManager.Instance.Shirt.SetGoalkeepersShirt();
			// Loading ball
			BallLoaderAssistant.Instance.Load( StaticConf.Ball.BallType.RandomType );
			
			LifeEventModifiers.InvalidateTimestamps(new string[]{"match_timestamp",
																 "club_match_timestamp",
																 "national_match_timestamp",
																 "contract_timestamp",
																 "sponsor_timestamp",
																 "convocation_timestamp"});

			// Loading Texture atlases
			UIController.Menu.LoadTextureAtlas("Game");
			UIController.Menu.UnLoadTextureAtlas("Menu");
			
			// Reuses the stadium id from the configuration built above, so the loading screen
			// refers to the stadium being loaded, and keys the behaviour by this instance's hash
			// code.
			Loading.SetBehaviour(Loader.TipsBehaviour.BehaviourID, GetHashCode(), "Game", stadiumConfig.StadiumId, "train_start", new int[]{"NavBarContentSharedBg".GetHashCode()});
		}
		
		protected override void OnLoadingMenu()
		{
		}
		
		protected override string OnGetSetupSequence()
		{
			return "Train";
		}

		protected override void OnCreateMatchData( ref MatchDataConverter.FootballMatchData matchData )
		{
			ScheduledTraining.ScheduledTrainingData trainingData = GetScheduledTrainingData();
			matchData = MatchDataConverter.DbToSimConverter.ConvertTrainingData( trainingData );
			// Set after the conversion, so the match type is Training whatever the converter
			// returned.
			matchData.matchType = MatchDataConverter.FootballMatchType.Training;
		}
		
		protected virtual ScheduledTraining.ScheduledTrainingData GetScheduledTrainingData()
		{
			return ScheduledEnhancedTraining.Instance.CurrentData;
		}
	}
}
