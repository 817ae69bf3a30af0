/*
 * Turns game progress into percent reports for the service, all passing through Report into
 * AchievementConnector.Instance. The two generic bases differ in lifetime. A linked achievement is
 * one static instance per class, made and hooked up by Link. Each Create call returns a new
 * counted instance, which the caller keeps and starts. StaffLevelAchievement builds on the linked
 * path: it subscribes in OnLink and reports on each matching staff-level change, while the
 * concrete classes only pick a base and, for staff ones, the staff name and level.
 */
using System;
using FootballManagement;

// The game's achievements on the achievements service. An achievement is known on the service by
// its identifier; Report sends its progress (0..100) through the AchievementConnector. The linked
// ones (identifier: the class name) are made once by Link and follow the game from then on; the
// counted ones are made with their service id and target by Create and follow it once started.
// Only the staff achievements follow a game event (the main player's staff levels); the others are
// linked and wait for theirs.
namespace Achievements
{
	public abstract class Achievement
	{
		/// <summary>
		/// Link sets this to the class name and Create sets it to the given id, right after
		/// construction; Report sends whatever it holds.
		/// </summary>
		protected string identifier;

		/// <summary>
		/// The percent goes out unchanged. The connector drops it while not connected, and the
		/// service's answer comes later through the connector's update or error events, not here.
		/// </summary>
		protected void Report(float percent)
		{
			AchievementConnector.Instance.ReportProgress(identifier, percent);
		}
	}

	public abstract class LinkedAchievement<T> : Achievement where T : LinkedAchievement<T>, new()
	{
		/// <summary>
		/// A static field of a generic class exists once per closed type, so each subclass T has
		/// its own slot: linking BuyHouse does not link BuyShoes.
		/// </summary>
		static T linked;

		public static void Link()
		{
			// Makes Link idempotent, so a second call neither creates another instance nor runs
			// OnLink again, and event subscriptions are not doubled.
			if (linked != null) return;
			linked = new T();
			// The identifier is the bare class name, e.g. HiresCoach reports as "HiresCoach", and
			// AchievementsUtils matches its prefixes against this same name.
			linked.identifier = typeof(T).Name;
			// Runs after the identifier is set, so a hook that reports at once already has it.
			linked.OnLink();
		}

		protected virtual void OnLink() { }
	}

	public abstract class CountedAchievement<T> : Achievement where T : CountedAchievement<T>, new()
	{
		/// <summary>
		/// The count that means completion, kept for subclasses; nothing in this base reads it.
		/// </summary>
		protected int target;

		/// <summary>
		/// Not cached: each call returns a new instance, which the caller owns and must Start.
		/// </summary>
		public static T Create(string id, int target)
		{
			T achievement = new T();
			achievement.identifier = id;
			achievement.target = target;
			return achievement;
		}

		public void Start()
		{
			// Start has no guard, so calling it twice runs OnStart twice.
			OnStart();
		}

		protected virtual void OnStart() { }
	}

	/// <summary>
	/// Follows one staff member's level: complete once it reaches level.
	/// </summary>
	public abstract class StaffLevelAchievement<T> : LinkedAchievement<T> where T : StaffLevelAchievement<T>, new()
	{
		/// <summary>
		/// The subclass's parameterless constructor fixes both values; the new() constraint needs
		/// that constructor for Link.
		/// </summary>
		readonly string staff;
		readonly int level;

		protected StaffLevelAchievement(string staff, int level)
		{
			this.staff = staff;
			this.level = level;
		}

		protected override void OnLink()
		{
			ManagementDataManager.GetInstance().MainPlayer.Data.OnStaffLevelUpdate += OnStaffLevelUpdate;
		}

		void OnStaffLevelUpdate(string staffName, int staffLevel)
		{
			// Only the named staff counts, compared exactly. Progress is the level reached over
			// the target level, capped at 100. For CoachMaxLevel (level 8), staff level 3 gives
			// 100*3/8 = 37.5, and staff level 10 gives 125, clamped to 100. The float 100f keeps
			// the division from truncating.
			if (staffName == staff) Report(Math.Min(100f, 100f * staffLevel / level));
		}
	}

	/// <summary>
	/// HiresCoach and CoachMaxLevel both watch "PersonalCoach". Each is linked on its own with its
	/// own handler, so one level change can report both.
	/// </summary>
	public class HiresCoach : StaffLevelAchievement<HiresCoach> { public HiresCoach() : base("PersonalCoach", 1) { } }
	public class HiresMentor : StaffLevelAchievement<HiresMentor> { public HiresMentor() : base("Mentor", 1) { } }
	public class HiresTrainer : StaffLevelAchievement<HiresTrainer> { public HiresTrainer() : base("PersonalTrainer", 1) { } }
	public class CoachMaxLevel : StaffLevelAchievement<CoachMaxLevel> { public CoachMaxLevel() : base("PersonalCoach", 8) { } }
	public class MentorMaxLevel : StaffLevelAchievement<MentorMaxLevel> { public MentorMaxLevel() : base("Mentor", 4) { } }
	public class TrainerMaxLevel : StaffLevelAchievement<TrainerMaxLevel> { public TrainerMaxLevel() : base("PersonalTrainer", 8) { } }

	/// <summary>
	/// Their service identifiers are whatever Create is given, not the class name.
	/// </summary>
	public class WinManOfTheMatchMore : CountedAchievement<WinManOfTheMatchMore> { }
	public class Complete10Seasons : CountedAchievement<Complete10Seasons> { }
	public class ScoreNumInternationalGoals : CountedAchievement<ScoreNumInternationalGoals> { }

	/// <summary>
	/// With no OnLink override, Link only sets the identifier to the class name. AchievementsUtils
	/// picks the icon from that name's prefix, e.g. Buy gives shop and Max gives skill.
	/// </summary>
	public class BuyHouse : LinkedAchievement<BuyHouse> { }
	public class BuyAccessory : LinkedAchievement<BuyAccessory> { }
	public class BuyBottle : LinkedAchievement<BuyBottle> { }
	public class BuyShoes : LinkedAchievement<BuyShoes> { }
	public class BuyVehicle : LinkedAchievement<BuyVehicle> { }
	public class BuyAllHouses : LinkedAchievement<BuyAllHouses> { }
	public class BuyAllLuxuryGoods : LinkedAchievement<BuyAllLuxuryGoods> { }
	public class BuyAllVehicles : LinkedAchievement<BuyAllVehicles> { }
	public class MaxAllSkills : LinkedAchievement<MaxAllSkills> { }
	public class MaxControl : LinkedAchievement<MaxControl> { }
	public class MaxEndurance : LinkedAchievement<MaxEndurance> { }
	public class MaxPower : LinkedAchievement<MaxPower> { }
	public class MaxTechnique : LinkedAchievement<MaxTechnique> { }
	public class MaxVision : LinkedAchievement<MaxVision> { }
	public class CompleteTrainigControl : LinkedAchievement<CompleteTrainigControl> { }
	public class CompleteTrainigEndurance : LinkedAchievement<CompleteTrainigEndurance> { }
	public class CompleteTrainigPower : LinkedAchievement<CompleteTrainigPower> { }
	public class CompleteTrainigTechnique : LinkedAchievement<CompleteTrainigTechnique> { }
	public class CompleteTrainigVision : LinkedAchievement<CompleteTrainigVision> { }
	public class ObtainBananaShot : LinkedAchievement<ObtainBananaShot> { }
	public class ObtainFocus : LinkedAchievement<ObtainFocus> { }
	public class ObtainPowerShot : LinkedAchievement<ObtainPowerShot> { }
	public class CompleteFocus : LinkedAchievement<CompleteFocus> { }
	public class CompleteBananaShot : LinkedAchievement<CompleteBananaShot> { }
	public class CompletePowerShot : LinkedAchievement<CompletePowerShot> { }
	public class CompleteAllFeats : LinkedAchievement<CompleteAllFeats> { }
	public class SignFirstContract : LinkedAchievement<SignFirstContract> { }
	public class SignContractWithSponsor : LinkedAchievement<SignContractWithSponsor> { }
	public class WinManOfTheMatch : LinkedAchievement<WinManOfTheMatch> { }
	public class SponsorRelationship : LinkedAchievement<SponsorRelationship> { }
	public class CoachRelationship : LinkedAchievement<CoachRelationship> { }
	public class TeamRelationship : LinkedAchievement<TeamRelationship> { }
	public class FansRelationship : LinkedAchievement<FansRelationship> { }
	public class EarnMoney10K : LinkedAchievement<EarnMoney10K> { }
	public class EarnMoney100K : LinkedAchievement<EarnMoney100K> { }
	public class EarnMoney1M : LinkedAchievement<EarnMoney1M> { }
	public class EarnMoney10M : LinkedAchievement<EarnMoney10M> { }
	public class ScoresGoal1 : LinkedAchievement<ScoresGoal1> { }
	public class ScoresGoal2 : LinkedAchievement<ScoresGoal2> { }
	public class ScoresGoal3 : LinkedAchievement<ScoresGoal3> { }
	public class WinChampionshipMatch : LinkedAchievement<WinChampionshipMatch> { }
	public class WinMatchCup : LinkedAchievement<WinMatchCup> { }
	public class WinTournamentCup : LinkedAchievement<WinTournamentCup> { }
	public class WinLeague : LinkedAchievement<WinLeague> { }
	public class WinLowerLeague : LinkedAchievement<WinLowerLeague> { }
	public class WinMatchWithDifferentGoalBy5 : LinkedAchievement<WinMatchWithDifferentGoalBy5> { }
	public class Scores20GoalInSeason : LinkedAchievement<Scores20GoalInSeason> { }
	public class Perform200PassInClubInSeason : LinkedAchievement<Perform200PassInClubInSeason> { }
	public class Perform20AssistInClubInSeason : LinkedAchievement<Perform20AssistInClubInSeason> { }
	public class Win20ManOfTheMatchInSeason : LinkedAchievement<Win20ManOfTheMatchInSeason> { }
	public class Scores50GoalsInCareer : LinkedAchievement<Scores50GoalsInCareer> { }
	public class Scores100GoalsInCareer : LinkedAchievement<Scores100GoalsInCareer> { }
	public class MoveToNewClub : LinkedAchievement<MoveToNewClub> { }
	public class MoveToNewClubSeriesB : LinkedAchievement<MoveToNewClubSeriesB> { }
	public class PlayInNational : LinkedAchievement<PlayInNational> { }
	public class ScoreInternationalGoal : LinkedAchievement<ScoreInternationalGoal> { }
	public class WinInternationalMatch : LinkedAchievement<WinInternationalMatch> { }
	public class WinInternationalCup : LinkedAchievement<WinInternationalCup> { }
	public class PlayContinentalMatch : LinkedAchievement<PlayContinentalMatch> { }
	public class ScoreContinentalGoal : LinkedAchievement<ScoreContinentalGoal> { }
	public class ScoreContinentalTriple : LinkedAchievement<ScoreContinentalTriple> { }
	public class WinWorldCup : LinkedAchievement<WinWorldCup> { }
	public class FansIdolAndPlay100MatchesInSameClub : LinkedAchievement<FansIdolAndPlay100MatchesInSameClub> { }
	public class GainAverageRatingGreaterThan8 : LinkedAchievement<GainAverageRatingGreaterThan8> { }
	public class WinPlayerOfTheYear : LinkedAchievement<WinPlayerOfTheYear> { }
	public class WinFavelas : LinkedAchievement<WinFavelas> { }
	public class WinStreet : LinkedAchievement<WinStreet> { }
}
