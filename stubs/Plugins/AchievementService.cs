// Stand-in for the platform's achievements service (Game Center on iOS, Google Play Games with the
// Play licence check on Android), which can't be had here. The local player signs in; the service
// holds the game's achievements as configured on it (below) and the player's progress on each,
// kept in <persistentDataPath>/AchievementService.txt like the service's own record. The licence
// check answers "not licensed": no licence key exists here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Plugins
{
	/// <summary>
	/// Stands in for the achievements service: sign-in sets a flag that loading and reporting need,
	/// and each reported percent is capped at 100 and never lowered. It is saved to a tab-separated
	/// file under persistentDataPath, which is read only on the first use in a run.
	/// </summary>
	public static class AchievementService
	{
		public class Achievement
		{
			public string id;
			public string title;
			public string description;
			/// <summary>0..100; 100 is completed.</summary>
			public double percent;
		}

		// The achievements configured for the game: id|title|description.
		static readonly string[] configured = {
			"BuyHouse|Home sweet home|Buy a house.",
			"BuyAccessory|Accessorised|Buy an accessory.",
			"BuyBottle|Cheers|Buy a bottle.",
			"BuyShoes|New boots|Buy a pair of football shoes.",
			"BuyVehicle|On the road|Buy a vehicle.",
			"BuyAllHouses|Property empire|Buy every house.",
			"BuyAllLuxuryGoods|Luxury life|Buy every luxury good.",
			"BuyAllVehicles|Collector|Buy every vehicle.",
			"MaxAllSkills|Complete player|Bring every skill to the top.",
			"MaxControl|Ball on a string|Bring control to the top.",
			"MaxEndurance|Marathon man|Bring endurance to the top.",
			"MaxPower|Cannon|Bring power to the top.",
			"MaxTechnique|Artist|Bring technique to the top.",
			"MaxVision|Playmaker|Bring vision to the top.",
			"CompleteTrainigControl|Control drills|Complete the control training.",
			"CompleteTrainigEndurance|Endurance drills|Complete the endurance training.",
			"CompleteTrainigPower|Power drills|Complete the power training.",
			"CompleteTrainigTechnique|Technique drills|Complete the technique training.",
			"CompleteTrainigVision|Vision drills|Complete the vision training.",
			"ObtainBananaShot|Bend it|Obtain the banana shot.",
			"ObtainFocus|In the zone|Obtain the focus.",
			"ObtainPowerShot|Thunderbolt|Obtain the power shot.",
			"CompleteFocus|Full focus|Master the focus.",
			"CompleteBananaShot|Master of curves|Master the banana shot.",
			"CompletePowerShot|Master of power|Master the power shot.",
			"CompleteAllFeats|Feats master|Master every feat.",
			"SignFirstContract|Professional|Sign your first contract.",
			"SignContractWithSponsor|Sponsored|Sign a contract with a sponsor.",
			"WinManOfTheMatch|Man of the match|Be man of the match.",
			"YOUR_ACHIEVEMENT_ID_MOTM_10|Match winner|Be man of the match 10 times.",
			"YOUR_ACHIEVEMENT_ID_MOTM_25|Crowd favourite|Be man of the match 25 times.",
			"YOUR_ACHIEVEMENT_ID_MOTM_50|Legend of the pitch|Be man of the match 50 times.",
			"SponsorRelationship|Brand ambassador|Reach the best relation with your sponsor.",
			"CoachRelationship|Coach's pet|Reach the best relation with your coach.",
			"TeamRelationship|Dressing-room leader|Reach the best relation with your team-mates.",
			"FansRelationship|Fans' idol|Reach the best relation with the fans.",
			"EarnMoney10K|Pocket money|Earn 10K.",
			"EarnMoney100K|Well paid|Earn 100K.",
			"EarnMoney1M|Millionaire|Earn 1M.",
			"EarnMoney10M|Tycoon|Earn 10M.",
			"HiresCoach|Personal coaching|Hire a personal coach.",
			"HiresMentor|Wise counsel|Hire a mentor.",
			"HiresTrainer|Personal training|Hire a personal trainer.",
			"CoachMaxLevel|Best coach in town|Bring your personal coach to the top level.",
			"MentorMaxLevel|Guru|Bring your mentor to the top level.",
			"TrainerMaxLevel|Iron trainer|Bring your personal trainer to the top level.",
			"ScoresGoal1|First goal|Score a goal.",
			"ScoresGoal2|Brace|Score two goals in a match.",
			"ScoresGoal3|Hat-trick|Score three goals in a match.",
			"WinChampionshipMatch|Three points|Win a championship match.",
			"WinMatchCup|Cup run|Win a cup match.",
			"WinTournamentCup|Silverware|Win a tournament cup.",
			"WinLeague|Champions|Win the league.",
			"WinLowerLeague|Promoted|Win a lower league.",
			"WinMatchWithDifferentGoalBy5|Thrashing|Win a match by five goals or more.",
			"Scores20GoalInSeason|Goal machine|Score 20 goals in a season.",
			"Perform200PassInClubInSeason|Metronome|Make 200 passes for your club in a season.",
			"Perform20AssistInClubInSeason|Provider|Make 20 assists for your club in a season.",
			"Win20ManOfTheMatchInSeason|Season to remember|Be man of the match 20 times in a season.",
			"Scores50GoalsInCareer|Fifty|Score 50 goals in your career.",
			"Scores100GoalsInCareer|Centurion|Score 100 goals in your career.",
			"MoveToNewClub|New colours|Move to a new club.",
			"MoveToNewClubSeriesB|Climbing up|Move to a second-division club.",
			"PlayInNational|Called up|Play for your national team.",
			"YOUR_ACHIEVEMENT_ID_SEASONS_10|Veteran|Complete 10 seasons.",
			"ScoreInternationalGoal|International scorer|Score for your national team.",
			"WinInternationalMatch|National pride|Win an international match.",
			"WinInternationalCup|Continental glory|Win an international cup.",
			"YOUR_ACHIEVEMENT_ID_INTL_GOALS_50|National hero|Score 50 international goals.",
			"YOUR_ACHIEVEMENT_ID_INTL_GOALS_100|National legend|Score 100 international goals.",
			"PlayContinentalMatch|On the big stage|Play a continental match.",
			"ScoreContinentalGoal|Continental scorer|Score in a continental match.",
			"ScoreContinentalTriple|Continental hat-trick|Score three goals in a continental match.",
			"WinWorldCup|World champion|Win the World Cup.",
			"FansIdolAndPlay100MatchesInSameClub|One-club man|Be the fans' idol and play 100 matches for the same club.",
			"GainAverageRatingGreaterThan8|Consistent|Keep an average rating above 8.",
			"WinPlayerOfTheYear|Player of the year|Win the player of the year award.",
			"WinFavelas|King of the favelas|Win the favelas tournament.",
			"WinStreet|King of the street|Win the street tournament.",
		};

		static bool signedIn;
		static Dictionary<string, double> progress;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "AchievementService.txt"); } }

		/// <summary>
		/// Signs the local player in and answers the player's id.
		/// </summary>
		public static void Authenticate(Action<bool, string> done)
		{
			// Sign-in here always succeeds at once, with no prompt, and the player id is the
			// device's unique identifier, whereas the platform's sign-in can fail or be declined.
			signedIn = true;
			done(true, SystemInfo.deviceUniqueIdentifier);
		}

		public static void SignOut()
		{
			signedIn = false;
		}

		/// <summary>
		/// The store's licence check of the app: never licensed here.
		/// </summary>
		public static void CheckLicense(Action<bool, string> done)
		{
			// This stub always answers unlicensed, whereas the Play licence check answers licensed
			// for a copy bought from the store.
			done(false, "not licensed (no licence key)");
		}

		/// <summary>
		/// The configured achievements with the player's progress (null and the error when the
		/// player is not signed in).
		/// </summary>
		public static void LoadAchievements(Action<List<Achievement>, string> done)
		{
			if (!signedIn)
			{
				done(null, "player not signed in");
				return;
			}
			List<Achievement> list = new List<Achievement>();
			foreach (string line in configured)
			{
				string[] parts = line.Split('|');
				double percent;
				Progress().TryGetValue(parts[0], out percent);
				list.Add(new Achievement { id = parts[0], title = parts[1], description = parts[2], percent = percent });
			}
			done(list, null);
		}

		/// <summary>
		/// Records the player's progress (kept only when higher than before) and answers the
		/// achievement, or null and the error.
		/// </summary>
		public static void ReportProgress(string id, double percent, Action<Achievement, string> done)
		{
			if (!signedIn)
			{
				done(null, "player not signed in");
				return;
			}
			string found = Array.Find(configured, l => l.StartsWith(id + "|", StringComparison.Ordinal));
			if (found == null)
			{
				done(null, "unknown achievement " + id);
				return;
			}
			double before;
			Progress().TryGetValue(id, out before);
			percent = Math.Max(before, Math.Min(100.0, percent));
			progress[id] = percent;
			Save();
			string[] parts = found.Split('|');
			done(new Achievement { id = id, title = parts[1], description = parts[2], percent = percent }, null);
		}

		static Dictionary<string, double> Progress()
		{
			if (progress != null) return progress;
			progress = new Dictionary<string, double>();
			if (File.Exists(FilePath))
			{
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] parts = line.Split('\t');
					if (parts.Length == 2) progress[parts[0]] = double.Parse(parts[1], CultureInfo.InvariantCulture);
				}
			}
			return progress;
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, double> p in progress) lines.Add(p.Key + "\t" + p.Value.ToString("R", CultureInfo.InvariantCulture));
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}
	}
}
