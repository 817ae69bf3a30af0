/*
 * Holds the price of a staff member and the rule for unlocking them. CanUnlock applies the lock
 * type by checking the main player's level, the highest kind of team the player has belonged to,
 * or both.
 */
using FootballManagement;

namespace UIMenu
{
	[System.Serializable]
	public class StaffPrice
	{
		public enum StaffPaymentType
		{
			Money,
			Gold,
			Both
		}
			
		public enum StaffPriceLockType
		{
			None,
			Level,
			Ranking,
			Both
		}
			
		public enum StaffPriceRankingLevels
		{
			RankingFavelas,
			RankingStreet,
			RankingProfessional
		}
		
		public StaffPaymentType paymentType;
		public int numOfMoney;
		public int numOfGold;
		
		public StaffPriceLockType lockType;
		public int unlockLevel;
		public StaffPriceRankingLevels unlockRanking;
		
		public bool CanUnlock()
		{
			Player player = ManagementDataManager.GetInstance().MainPlayer;
			
			// Without a main player the staff member stays locked. Lock type None always unlocks.
			if (player != null)
			{
				if (lockType == StaffPriceLockType.Level)
				{
					return CheckLockByLevel();
				}
				else if (lockType == StaffPriceLockType.Ranking)
				{
					return CheckLockByRanking();
				}
				else if (lockType == StaffPriceLockType.Both)
				{
					return CheckLockByLevel() && CheckLockByRanking();
				}
				else
				{
					return true;	
				}
			}
			
			return false;
		}
		
		private bool CheckLockByLevel()
		{
			Player player = ManagementDataManager.GetInstance().MainPlayer;
			// Example: an unlockLevel of 10 unlocks at player level 10 and above.
			return (unlockLevel <= player.Data.Stats.Level);
		}
		
		private bool CheckLockByRanking()
		{
			Player player = ManagementDataManager.GetInstance().MainPlayer;
			
			// A national team counts as both ranks at once, which skips the club and competition
			// checks.
			bool street = (player.NationalTeam != null);
			bool pro = (player.NationalTeam != null);
			
			if (!pro)
			{
				CheckTeamRank(player.Club, ref street, ref pro);	
			}
				
			if (!pro)
			{
				System.Collections.Generic.List<PlayerCompetitionStatistics> sList = player.Data.GetCompetitionsStatistics();
				
				// Stops at the first team that reaches pro. Along the way, a casual team in a
				// level-1 league may set street.
				for (int i=0; i < sList.Count; ++i)
				{
					Team team = ManagementDataManager.GetInstance().GetTeamById(sList[i].teamId, TeamNotFoundReaction.LoadTeamsAsset);
						
					CheckTeamRank(team, ref street, ref pro);	
					if (pro)
					{
						break;	
					}
				}	
			}

			
			
			// Favelas needs no team. Street is also met at pro, because any team that sets pro
			// also sets street.
			if (unlockRanking == StaffPriceRankingLevels.RankingProfessional && pro)
			{
				return true;	
			}
			else if (unlockRanking == StaffPriceRankingLevels.RankingStreet && street)
			{
				return true;	
			}
			else if (unlockRanking == StaffPriceRankingLevels.RankingFavelas)
			{
				return true;
			}
			
			return false;
		}
		
		private void CheckTeamRank(Team team, ref bool street, ref bool pro)
		{
			// A casual team counts only when its initial league is level 1. Clubs and national
			// teams count as both ranks.
			if (team.Data.Type == TeamType.Casual && team.InitialLeague.Level == 1)
			{
				street = true;
			}
				
			if (team.Data.Type == TeamType.Club || team.Data.Type == TeamType.National)
			{
				street = pro = true;
			}
		}
	}
}
