/*
 * Static helpers for the matchday recap. They read the current or previous match from the
 * MatchPlayer singleton, collect that group's fixtures for a given week and find a team's league
 * position.
 */
using UnityEngine;
using System.Collections.Generic;
using FootballManagement;

public static class PageDayRecapUtils
{
	public static WeekOfYear GetPreviousMatchWeek()
	{
		return MatchPlayer.GetInstance().PreviousActiveMatchInPlay.matchData.calendarTime;
	}

	public static MatchInPlayManagementData GetMatchInPlay()
	{
		return MatchPlayer.GetInstance().ActiveMatchInPlay;
	}

	public static CompetitionPhaseData GetPhaseData(MatchInPlayManagementData matchInPlay)
	{
		CompetitionPhaseData phaseData = matchInPlay.match.CompetitionPhase;
		return phaseData;
	}
	
	public static CompetitionPhaseData GetPhaseData(Match match)
	{
		CompetitionPhaseData phaseData = match.CompetitionPhase;
		return phaseData;
	}

	public static List<Match> GetWeekMatches(WeekOfYear week)
	{
		MatchInPlayManagementData currMatchInPlay = GetMatchInPlay();
		CompetitionInstancePhaseData phaseData = currMatchInPlay.match.competition.GetPhase(currMatchInPlay.match.phaseNum);
		// groupNum is 1-based, hence the -1 index.
		List<MatchData> allGroupMatches = phaseData.groups[currMatchInPlay.match.groupNum-1].matches;
		List<Match> weekMatchDatas = new List<Match>();

		for (int i = 0; i < allGroupMatches.Count; i++)
		{
			if (allGroupMatches[i].calendarTime == week)
			{
				Match tempMatch = new Match();
				tempMatch.matchData = allGroupMatches[i];
				// matchNum is the 1-based index within the group's full match list, not within the
				// week.
				tempMatch.matchNum = i+1;
				tempMatch.phaseNum = currMatchInPlay.match.phaseNum;
				tempMatch.competition = currMatchInPlay.match.competition;
				tempMatch.groupNum = currMatchInPlay.match.groupNum;
				weekMatchDatas.Add(tempMatch);
			}
		}

		return weekMatchDatas;
	}

	/// <summary>
	/// Like GetWeekMatches, but the week, competition, phase and group all come from the previous
	/// active match.
	/// </summary>
	public static List<Match> GetPrevMatchWeekMatches()
	{
		WeekOfYear weekToGet = GetPreviousMatchWeek();
		Match tempMatch = MatchPlayer.GetInstance().PreviousActiveMatchInPlay;
		CompetitionInstancePhaseData phaseData = tempMatch.competition.GetPhase(tempMatch.phaseNum);
		List<MatchData> allGroupMatches = phaseData.groups[tempMatch.groupNum-1].matches;
		List<Match> weekMatchDatas = new List<Match>();
		
		for (int i = 0; i < allGroupMatches.Count; i++)
		{
			if (allGroupMatches[i].calendarTime == weekToGet)
			{
				Match match = new Match();
				match.matchData = allGroupMatches[i];
				match.matchNum = i+1;
				match.phaseNum = tempMatch.phaseNum;
				match.competition = tempMatch.competition;
				match.groupNum = tempMatch.groupNum;
				weekMatchDatas.Add(match);
			}
		}
		
		return weekMatchDatas;
	}

	#region ranking

	public static int GetTeamRanking(Match match, TeamId teamId)
	{
		CompetitionPhaseData phaseData = match.CompetitionPhase;
		// Only round-robin phases have a table; other phase types give -1.
		if (phaseData.type == CompetitionPhaseType.RoundRobin)
		{
			List<RankingData> rankings = match.CompetitionInstanceGroup.ranking;
			return GetTeamRanking(teamId, rankings);
		}

		return -1;
	}

	public static int GetCompetitionLeg(MatchInPlayManagementData matchInPlay)
	{
		// Returns 0 for a first leg; any other leg gives 1.
		if (matchInPlay.match.matchData.leg == CompetitionLeg.First)
			return 0;

		return 1;
	}

	/// <summary>
	/// This is a linear scan with a 1-based result. A team at index 2 returns 3; an absent team or
	/// an empty list returns -1.
	/// </summary>
	static int GetTeamRanking(TeamId teamId, List<RankingData> rankings)
	{
		int position = -1;

		//Search team ranking
		bool found = false;
		int iRank = 0;
		while (!found)
		{
			if (iRank >= rankings.Count)
			{ 
				found = true; 
				continue;
			}
			else if (rankings[iRank].teamId == teamId) 
			{ 
				position = iRank+1; 
				found = true; 
				continue;
			}

			iRank++;
		}

		return position;
	}
	#endregion
}
