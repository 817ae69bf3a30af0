/*
 * Game mode for a scheduled challenge training. While the game loads, it builds the stadium from
 * the current challenge data and switches resource groups and texture atlases from menu to game.
 * It also dresses the team and goalkeepers, loads a ball and sets up the loading screen. Its match
 * data is the scheduled training data converted by DbToSimConverter and marked as a Challenge
 * match. Loading the menu does nothing, and the setup sequence is named "ChallengeTraining".
 */
using FootballManagement;
using MatchDataConverter;
using MatchSimulator;
using Multiplayer;
using ScheduledTraining;
using Utils;

namespace GameModes {
	public class ChallengeTrainingGameMode : SoccerHeroBaseGameMode {
		#region Public functions
		public ChallengeTrainingGameMode() :
			this( GameMode.ChallengeTraining, GameModeGroup.Local ) {}

		public ChallengeTrainingGameMode( GameMode gameMode, GameModeGroup gameModeGroup ) :
			base( gameMode, gameModeGroup, "loading_game_mode", "loading_game_menu" ) {}
		#endregion
			
		#region Protected functions
		protected override void OnLoadingGame() {
			// Generated first because its StadiumId later picks the ball and feeds the loading
			// screen.
			var stadiumConfTraining = StadiumConfigurator.GenerateStadiumConfiguration ( ScheduledChallengeTraining.Instance.CurrentChallengeData );
			StadiumLoaderAssistant.Instance.Load( stadiumConfTraining, true );

			MatchResourcesManager.Instance.LoadGroup("GameHud");

			// Basket challenges load the "Challenge" group; every other challenge type loads
			// "Train".
			if (ScheduledChallengeTraining.Instance.CurrentChallengeData.challengeType == ChallengeType.BASKETCHALLENGE)
			{
				MatchResourcesManager.Instance.LoadGroup( "Challenge" );
			}
			else
			{
				MatchResourcesManager.Instance.LoadGroup( "Train" );
			}

			GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager).StopAnimation();

			// The menu group is flushed only after PlayerMenuManager has stopped its animation.
			MatchResourcesManager.Instance.FlushGroup( "Menu" );

			/// Heights
			PlayerManager.Instance.Height.SetTeammatesHeight();
			/// Hair
			PlayerManager.Instance.Hair.SetTeammatesHair();
			/// Shirt
			PlayerManager.Instance.Shirt.SetTeamShirt();
			PlayerManager.Instance.Shirt.SetGoalkeepersShirt();

			/// Ball
			if( stadiumConfTraining.StadiumId == "Stadio_favelas"){
				// The favelas stadium gets a fixed dirt ball; other stadiums get a random ball
				// type.
				BallLoaderAssistant.Instance.Load( "Ball_Diff_dirt" );
			}else{
				BallLoaderAssistant.Instance.Load( StaticConf.Ball.BallType.RandomType );
			}

			// Invalidates these life-event timestamps on every load of a challenge training.
			LifeEvents.LifeEventModifiers.InvalidateTimestamps(	"match_timestamp",
														"club_match_timestamp",
														"national_match_timestamp",
														"contract_timestamp",
														"sponsor_timestamp",
														"convocation_timestamp" );

			UIController.Menu.LoadTextureAtlas( "Game" );
			UIController.Menu.UnLoadTextureAtlas( "Menu" );

			Loading.SetBehaviour(	Loader.TipsBehaviour.BehaviourID, GetHashCode(), "Game", stadiumConfTraining.StadiumId,
											"challengeTraining_start", "NavBarContentSharedBg".GetHashCode() );
		}

		protected override void OnLoadingMenu() {
		}

		protected override string OnGetSetupSequence() {
			return "ChallengeTraining";
		}

		protected override void OnCreateMatchData( ref FootballMatchData matchData ) {
			var scheduledTrainingData = GetScheduledChallengeData();
			// The converted data replaces whatever matchData held, and its matchType is then
			// overwritten with Challenge.
			matchData = DbToSimConverter.ConvertTrainingData( scheduledTrainingData );
			matchData.matchType = FootballMatchType.Challenge;
		}

		/// <summary>
		/// Virtual so a subclass can supply other data; it reads CurrentData, while OnLoadingGame
		/// reads CurrentChallengeData.
		/// </summary>
		protected virtual ScheduledTrainingData GetScheduledChallengeData() {
			return ScheduledChallengeTraining.Instance.CurrentData;
		}
		#endregion
	}
}
