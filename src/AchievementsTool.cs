using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps the shared AchievementConnector in a lazily created singleton. It re-raises the
/// connector's update results through its own events. It also links the game's achievements once
/// the service reports that they have loaded.
/// </summary>
public sealed class AchievementsTool
{
		/// <summary>
		/// Stays null until the Instance getter is first read. After that it holds the one object
		/// that every caller shares.
		/// </summary>
		private static AchievementsTool instance = null;
		/// <summary>
		/// Set to true as soon as ConnectToService is called, not when authentication succeeds. A
		/// failed login therefore still blocks later Connect calls until Disconnect resets it.
		/// </summary>
		private bool connected = false;
	
		public event Action<IAchievementDescriptor> AchievementUpdatedEvent;
		public event Action<String> AchievementUpdatedErrorEvent;
		public event Action AchievementLoadedEvent;
	
		/// <summary>
		/// Subscribes to the connector's events exactly once. The constructor is private and only
		/// runs from Instance while the field is null.
		/// </summary>
		private AchievementsTool ()
		{
				AchievementConnector.Instance.AchievementUpdatedSucceededEvent += HandleAchievementUpdatedSucceededEvent;
				AchievementConnector.Instance.AchievementUpdatedErrorEvent += HandleAchievementUpdatedErrorEvent;
		}
	
		/// <summary>
		/// Asks the connector for a fresh list on every read. Nothing is cached here.
		/// </summary>
		public List<AchievementDescriptor> AchievementsList {
				get{ return AchievementConnector.Instance.GetAllAchievements (); }
		}
	
		public static AchievementsTool Instance {
				get {
						if (instance == null) {
								instance = new AchievementsTool ();
						}
						return instance;
				}
		}
	
		/// <summary>
		/// The flag stops a second ConnectToService while a session is open. Its outcome arrives
		/// later through AchievementConnectorCallback.
		/// </summary>
		public void Connect ()
		{
				if (!connected) {
						AchievementConnector.Instance.ConnectToService (AchievementConnectorCallback);
						connected = true;
				}
		}
	
		/// <summary>
		/// Does nothing unless Connect ran earlier. Calling it twice is harmless.
		/// </summary>
		public void Disconnect ()
		{
				if (connected) {
						AchievementConnector.Instance.DisconnectFromService ();
						connected = false;
				}
		}
	
	
		/// <summary>
		/// Forwards a successful update from the connector. The null check covers the case where no
		/// listener has subscribed.
		/// </summary>
		private void HandleAchievementUpdatedSucceededEvent (IAchievementDescriptor arg1)
		{
				if (AchievementUpdatedEvent != null)
						AchievementUpdatedEvent (arg1);
		}
	
	
		/// <summary>
		/// Passes the connector's error text through unchanged.
		/// </summary>
		private void HandleAchievementUpdatedErrorEvent (string err1)
		{
				if (AchievementUpdatedErrorEvent != null)
						AchievementUpdatedErrorEvent (err1);
		}
		
		/// <summary>
		/// Linking runs before AchievementLoadedEvent fires, so listeners already find every
		/// achievement linked.
		/// </summary>
		private void  AchievementsLoaded ()
		{
				LinkAchievements ();
				if (AchievementLoadedEvent != null)
						AchievementLoadedEvent ();
		}
	
		/// <summary>
		/// Runs only while the connector reports IsConnected. Otherwise it returns silently and
		/// nothing is linked. Each successful load runs the whole sequence again.
		/// </summary>
		private void LinkAchievements(){
			if (AchievementConnector.Instance.IsConnected) {
				Achievements.BuyHouse.Link();
				Achievements.BuyAccessory.Link();
				Achievements.BuyBottle.Link();
				Achievements.BuyShoes.Link();
				Achievements.BuyVehicle.Link();
				Achievements.BuyAllHouses.Link();
				Achievements.BuyAllLuxuryGoods.Link();
				Achievements.BuyAllVehicles.Link();

				Achievements.MaxAllSkills.Link();
				Achievements.MaxControl.Link();
				Achievements.MaxEndurance.Link();
				Achievements.MaxPower.Link();
				Achievements.MaxTechnique.Link();
				Achievements.MaxVision.Link();

				Achievements.CompleteTrainigControl.Link();
				Achievements.CompleteTrainigEndurance.Link();
				Achievements.CompleteTrainigPower.Link();
				Achievements.CompleteTrainigTechnique.Link();
				Achievements.CompleteTrainigVision.Link();

				Achievements.ObtainBananaShot.Link();
				Achievements.ObtainFocus.Link();
				Achievements.ObtainPowerShot.Link();
				Achievements.CompleteFocus.Link();
				Achievements.CompleteBananaShot.Link();
				Achievements.CompletePowerShot.Link();
				Achievements.CompleteAllFeats.Link();

				Achievements.SignFirstContract.Link();
				Achievements.SignContractWithSponsor.Link();

				Achievements.WinManOfTheMatch.Link();
				// Threshold achievements use Create(id, count) and Start instead of Link. These
				// three share one type and differ only by id and count: 10, 25 and 50
				// man-of-the-match awards. The created objects are kept only in locals here.
				Achievements.WinManOfTheMatchMore WinManOfTheMatchMore10 = Achievements.WinManOfTheMatchMore.Create("YOUR_ACHIEVEMENT_ID_MOTM_10",10);
				Achievements.WinManOfTheMatchMore WinManOfTheMatchMore25 = Achievements.WinManOfTheMatchMore.Create("YOUR_ACHIEVEMENT_ID_MOTM_25",25);
				Achievements.WinManOfTheMatchMore WinManOfTheMatchMore50 = Achievements.WinManOfTheMatchMore.Create("YOUR_ACHIEVEMENT_ID_MOTM_50",50);
				WinManOfTheMatchMore10.Start();
				WinManOfTheMatchMore25.Start();
				WinManOfTheMatchMore50.Start();

				Achievements.SponsorRelationship.Link();
				Achievements.CoachRelationship.Link();
				Achievements.TeamRelationship.Link();
				Achievements.FansRelationship.Link();

				Achievements.EarnMoney10K.Link();
				Achievements.EarnMoney100K.Link();
				Achievements.EarnMoney1M.Link();   
				Achievements.EarnMoney10M.Link();

				Achievements.HiresCoach.Link();
				Achievements.HiresMentor.Link();
				Achievements.HiresTrainer.Link();
				Achievements.CoachMaxLevel.Link();
				Achievements.MentorMaxLevel.Link();
				Achievements.TrainerMaxLevel.Link();

				Achievements.ScoresGoal1.Link();
				Achievements.ScoresGoal2.Link();
				Achievements.ScoresGoal3.Link();  
				Achievements.WinChampionshipMatch.Link();
				Achievements.WinMatchCup.Link();
				Achievements.WinTournamentCup.Link();
				Achievements.WinLeague.Link();  
				Achievements.WinLowerLeague.Link();  
				Achievements.WinMatchWithDifferentGoalBy5.Link();
				Achievements.Scores20GoalInSeason.Link();
				Achievements.Perform200PassInClubInSeason.Link(); 
				Achievements.Perform20AssistInClubInSeason.Link();
				Achievements.Win20ManOfTheMatchInSeason.Link();
				Achievements.Scores50GoalsInCareer.Link();
				Achievements.Scores100GoalsInCareer.Link();
				Achievements.MoveToNewClub.Link();
				Achievements.MoveToNewClubSeriesB.Link();
				Achievements.PlayInNational.Link();
				
				// The same Create-then-Start pattern, with a threshold of 10 completed seasons.
				Achievements.Complete10Seasons Complete10Seasons  = Achievements.Complete10Seasons.Create("YOUR_ACHIEVEMENT_ID_SEASONS_10",10);
				Complete10Seasons.Start();


				Achievements.ScoreInternationalGoal.Link();
				Achievements.WinInternationalMatch.Link();
				Achievements.WinInternationalCup.Link();
				// Two counters of one type for international goals, with thresholds of 50 and 100,
				// each started right after it is created.
				Achievements.ScoreNumInternationalGoals ScoreInternationalGoals50 = Achievements.ScoreNumInternationalGoals.Create("YOUR_ACHIEVEMENT_ID_INTL_GOALS_50",50);
				ScoreInternationalGoals50.Start();
				Achievements.ScoreNumInternationalGoals ScoreInternationalGoals100 = Achievements.ScoreNumInternationalGoals.Create("YOUR_ACHIEVEMENT_ID_INTL_GOALS_100",100);
				ScoreInternationalGoals100.Start();
			
				Achievements.PlayContinentalMatch.Link();
				Achievements.ScoreContinentalGoal.Link();
				Achievements.ScoreContinentalTriple.Link();
				Achievements.WinWorldCup.Link();

				Achievements.FansIdolAndPlay100MatchesInSameClub.Link();
				Achievements.GainAverageRatingGreaterThan8.Link();
				Achievements.WinPlayerOfTheYear.Link();
				Achievements.WinFavelas.Link();
				Achievements.WinStreet.Link();
			}
		}
	
				
	
	
		/// <summary>
		/// Passed to ConnectToService and receives status reports from the connector. In the
		/// failure cases, val carries the message that gets logged. Only AchievementLoadSucceeded
		/// does more than log, by going on to AchievementsLoaded. Any status not listed falls
		/// through the switch with no effect.
		/// </summary>
		private void AchievementConnectorCallback (AchievementConnector.ConnectorStatus status, string val)
		{
				switch (status) {
				case AchievementConnector.ConnectorStatus.AuthenticationFailed:
						Debug.Log ("[ACHIEVEMENT] Authentication Failed: " + val);
						break;
				case AchievementConnector.ConnectorStatus.AuthenticationSucceeded:
						Debug.Log ("[ACHIEVEMENT] Authentication Succeded");
					break;
				case AchievementConnector.ConnectorStatus.LicenseCheckFailed:
						Debug.Log ("[ACHIEVEMENT] License Check Failed: " + val);
						break;
				case AchievementConnector.ConnectorStatus.UserSignedOut:
						Debug.Log ("[ACHIEVEMENT] User Sign-out");
						break;
				case AchievementConnector.ConnectorStatus.AchievementLoadSucceeded:
						Debug.Log ("[ACHIEVEMENT] Achievements Load Succeded");
						AchievementsLoaded ();
						break;
				case AchievementConnector.ConnectorStatus.AchievementLoadFailed:
						Debug.Log ("[ACHIEVEMENT] Achievements Load Failed: " + val);
						break;
				case AchievementConnector.ConnectorStatus.GameCenterResetSucceeded:
						Debug.Log ("[ACHIEVEMENT] Game Center Reset Achievement Succeded");
						break;
				case AchievementConnector.ConnectorStatus.GameCenterResetFailed:
						Debug.Log ("[ACHIEVEMENT] Game Center Reset Achievement Failed: " + val);
						break;
			
				}
		}
}
