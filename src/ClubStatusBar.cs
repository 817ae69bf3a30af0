/*
 * Fills a club status bar with the main player's team colours, the club name, the next match's
 * competition name and a standing or phase label. Awake subscribes to two events and turns off the
 * component's per-frame callbacks, so the bar only changes when those events fire. UpdateInfo runs
 * on each active-match update and ignores its id argument. A change of main player removes both
 * handlers, refreshes the bar, then subscribes again. OnDestroy removes both handlers.
 */
using UnityEngine;
using FootballManagement;

/// <summary>
/// Club status bar.
/// </summary>
public class ClubStatusBar : MonoBehaviour
{

	// GUI elements
	[SerializeField]
	private UISprite		spriteClubColorFirst;
	[SerializeField]
	private UISprite		spriteClubColorSecond;
	[SerializeField]
	private UILabel			labelClubName;
	[SerializeField]
	private UILabel			labelNextMatch;
	[SerializeField]
	private UILabelLocalized		labelClubPosInfo;
	#region	UNITY_METHODS
	private void Awake()
	{
		Register();
		// Disabling only stops Unity's per-frame callbacks; the event handlers registered just
		// above still fire and drive every refresh.
		enabled = false;
	}

	//
	//Update Info
	void UpdateInfo(int id)
	{
		MatchInPlayManagementData matchData = MatchPlayer.GetInstance().GetPlayerNextMatch(ManagementDataManager.GetInstance().MainPlayer);
		// With no upcoming match, nothing is written and the labels keep whatever they last
		// showed.
		if (matchData != null)
		{
			Team team = matchData.match.TeamPlayerPlaysIn(ManagementDataManager.GetInstance().MainPlayer);
			//
			//Club details
			Color firstClubColor = Color.white, secondClubColor = Color.white, thirdClubColor = Color.white;
			PlayerManager.Instance.Shirt.GetCurrentTeamColors(ref firstClubColor, ref secondClubColor, ref thirdClubColor);
			spriteClubColorFirst.color = firstClubColor;
			spriteClubColorSecond.color = secondClubColor;
			labelClubName.text = team.Data.Name.ToUpper();
			//
			//Next match
			labelNextMatch.text = matchData.match.competition.Competition.Name.ToUpper();
			// The phase name is the default text. For a league it is replaced by the team's
			// ranking position in the first group of the final phase, for example "3". The
			// RoundRobin branch writes the same phase name again.
			labelClubPosInfo.text = matchData.match.CompetitionPhase.name.ToUpper();
			if (matchData.match.competition.Competition.MacroType == CompetitionMacroType.League)
				labelClubPosInfo.text = matchData.match.competition.FinalPhase.groups[0].TeamRankingPosition(team.Data.CompleteId).ToString();
			else if (matchData.match.CompetitionPhase.type == CompetitionPhaseType.RoundRobin)
				labelClubPosInfo.text = matchData.match.CompetitionPhase.name.ToUpper();
		}
	}
	//
	// UnRegister
	private void UnRegister()
	{
		MatchPlayer.GetInstance().OnActiveMatchUpdate -= UpdateInfo;
		ManagementDataManager.GetInstance().OnMainPlayerChange -= RestartOnMainPlayerChanged;
	}
	//
	//Register
	private void Register()
	{
		MatchPlayer.GetInstance().OnActiveMatchUpdate += UpdateInfo;
		ManagementDataManager.GetInstance().OnMainPlayerChange += RestartOnMainPlayerChanged;
	}
	//
	//Restart On Main Player Changed
	private void RestartOnMainPlayerChanged()
	{
		// UnRegister comes before Register, so the handlers end up subscribed once, not twice,
		// after the forced refresh.
		UnRegister();
		UpdateInfo(0);
		Register();
	}

	//
	// On Destroy
	private void OnDestroy()
	{
		UnRegister();
	}
	#endregion
}
