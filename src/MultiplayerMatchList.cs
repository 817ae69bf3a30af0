/*
 * Builds a grid of match entries for the local player from the matches that MultiplayerController
 * returns, after adding any offline matches it holds. RefreshMatchList passes CreateList to
 * UpdateMatchList as a callback. CreateList sorts the matches when offline ones were added,
 * FillMatch places each one in the in-progress, join or completed list, and CreateUI writes those
 * lists into the grid in that order. Grid entry objects are kept in m_gridObjectsList and reused
 * between refreshes, and entries left over are destroyed. Initialize must run before the first
 * refresh, because it sets the Facebook reference and creates the entry list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Multiplayer;
using calveTec.Multiplayer;


/// <summary>
/// Multiplayer match list.
/// </summary>
public class MultiplayerMatchList : MonoBehaviour
{
    /// <summary>
    /// The match description prefab.
    /// </summary>
    [SerializeField]
    private GameObject matchDescriptionPrefab;

    /// <summary>
    /// The matches grid.
    /// </summary>
    [SerializeField]
    private UIGrid matchesGrid;
	
	/// <summary>
	/// The scrollbar.
	/// </summary>
	[SerializeField]
	private UIScrollBar scrollbar;

    /// <summary>
    /// The info label.
    /// </summary>
    [SerializeField]
    private UILabel infoLabel;

    // Not SerializeField
    private List<FriendMatchDescriptionController> m_gridObjectsList;
    /// <summary>
    /// Filled by CreatePlayerInfo at the start of each CreateList, from the Facebook login and the
    /// controller profile.
    /// </summary>
    private MultiplayerPlayerInfo m_playerInfo;
    private SocialLib.FacebookSocial m_fbSocialRef;
	
	/// <summary>
	/// These three lists are replaced with new ones on every CreateList, and UpdateLabelStatusMatch
	/// reads them to decide whether to show the no-match text.
	/// </summary>
	private List<MultiplayerMatchInfo> matchesInProgressList = new List<MultiplayerMatchInfo>();
  	private List<MultiplayerMatchInfo> completedMatchesList = new List<MultiplayerMatchInfo>();
    private List<MultiplayerMatchInfo> joinMatchesList = new List<MultiplayerMatchInfo>();

    private bool m_isWatchingMatch;
    /// <summary>
    /// Set when Initialize finishes its setup and never set back to false in this class, so any
    /// later Initialize call does nothing.
    /// </summary>
    private bool m_isStillAlive;

    public void Initialize()
    {
        if (!m_isStillAlive)
        {
            m_fbSocialRef = SocialLib.SocialManager.Instance.GetSocial<SocialLib.FacebookSocial>(SocialLib.SocialNetwork.Facebook);
            // The please-wait text stays until CreateList clears it or an entry is written to the
            // grid.
            infoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-PleaseWaitKey");
			
			// Only created when missing, so grid entries built by an earlier refresh stay
			// available for reuse.
			if (m_gridObjectsList == null)
			{
				m_gridObjectsList = new List<FriendMatchDescriptionController>();
			}

            m_isStillAlive = true;
        }
    }

	public void RepositionListTop()
	{
		// Moves the scrollbar back to 0, its start position, without touching the grid content.
		scrollbar.value = 0;
	}


    /// <summary>
    /// Callback handed to UpdateMatchList. It reads m_fbSocialRef and, through CreateUI,
    /// m_gridObjectsList, so Initialize must have run before it.
    /// </summary>
    private void CreateList(List<Multiplayer.Match> matchList)
    {
        MultiplayerController.Instance.CreatePlayerInfo(
			out m_playerInfo, 
			m_fbSocialRef.facebookUserID,
			m_fbSocialRef.facebookUserName, 
			MultiplayerController.Instance.profile.serverId, 
			MultiplayerController.Instance.profile.name, 
			MultiplayerController.Instance.profile.data.teamId1, 
			MultiplayerController.Instance.profile.data.teamId2,
			MultiplayerController.Instance.profile.facebookPicUrl,
			MultiplayerController.Instance.profile.level,
			MultiplayerController.Instance.profile.surname);

        infoLabel.text = String.Empty;
		
	    matchesInProgressList = new List<MultiplayerMatchInfo>();
        completedMatchesList = new List<MultiplayerMatchInfo>();
        joinMatchesList = new List<MultiplayerMatchInfo>();
		
		bool somethingChanged = false;
        // The list passed in is extended in place, so the offline match is sorted and shown
        // together with the server matches.
        if (MultiplayerController.Instance.OfflineMatchInfo != null)
        {
            matchList.Add(MultiplayerController.Instance.OfflineMatchInfo.Match);
            somethingChanged = true;
        }

		// All locally held completed matches are appended in their stored order; the sort below
		// decides where they end up.
		if (MultiplayerController.Instance.OfflineCompletedMatch.Count > 0)
		{
			List<Multiplayer.Match> tempList = new List<Multiplayer.Match>(MultiplayerController.Instance.OfflineCompletedMatch);

            for (int ii = 0; ii < tempList.Count; ii++)
            {
                matchList.Add(tempList[ii]);
            }
			
			somethingChanged = true;
        }

		// Sorting only happens when offline matches were appended. Because b is compared to a, the
		// newest lastUpdatedDate comes first: a match updated at 12:00 sorts ahead of one updated
		// at 09:00. A date string that DateTime.Parse cannot read throws FormatException and stops
		// the rebuild.
		if (somethingChanged)
		{
			matchList.Sort(
				delegate(Multiplayer.Match a, Multiplayer.Match b) 
				{
					return DateTime.Parse(b.lastUpdatedDate).CompareTo(DateTime.Parse(a.lastUpdatedDate));
				});
		}
        
        FillMatchList(matchList, matchesInProgressList, completedMatchesList, joinMatchesList);
        CreateUI(matchesInProgressList, completedMatchesList, joinMatchesList);
		
        // Tells the NGUI grid to lay out its children again, which picks up entries added or
        // removed by CreateUI.
        matchesGrid.repositionNow = true;
		// UI colliders are enabled as the final step, once the grid content is in place.
		UIController.Menu.EnableUIColliders();
    }



    private void FillMatchList(List<Multiplayer.Match> matchList, List<MultiplayerMatchInfo> iMatchesInProgressList, List<MultiplayerMatchInfo> iCompletedMatchesList, List<MultiplayerMatchInfo> iJoinMatchesList)
    {
        for (int mm = 0; mm < matchList.Count; mm++)
        {
            FillMatch(matchList[mm], iMatchesInProgressList, iCompletedMatchesList, iJoinMatchesList);
        }
    }



    /// <summary>
    /// Turns one Match into a MultiplayerMatchInfo and appends it to the list that matches its
    /// server status. A null list parameter skips that category; CreateList always passes three new
    /// lists.
    /// </summary>
    private void FillMatch(Match currentMatch, List<MultiplayerMatchInfo> iMatchesInProgressList, List<MultiplayerMatchInfo> iCompletedMatchesList, List<MultiplayerMatchInfo> iJoinMatchesList)
    {
        // The local player's own profile within this match, found by the controller profile's
        // server id.
        Profile temporaryProfile = currentMatch.GetProfileByServerId(MultiplayerController.Instance.profile.serverId);
        MultiplayerPlayerInfo temporaryPlayerInfo = new MultiplayerPlayerInfo(
			temporaryProfile.facebookId, 
			temporaryProfile.facebookName,
		   	temporaryProfile.serverId, 
			MultiplayerController.Instance.GetTeamNameByID(temporaryProfile.data.teamId1, temporaryProfile.data.teamId2), 
			temporaryProfile.level, 
			temporaryProfile.name,
			temporaryProfile.surname,
			temporaryProfile.facebookPicUrl);

        MultiplayerPlayerInfo opponentMultiplayerPlayerInfo;
        Profile opponentProfile = null;
        Player opponentPlayer;
        string profileId = String.Empty;

        // When there is an opponent profile, the first one is used. Otherwise the opponent comes
        // from the first invite, and only its Facebook id, name and picture are carried over; the
        // other fields get fixed values.
        if (currentMatch.GetOpponentsProfiles(MultiplayerController.Instance.profile.serverId.GetHashCode()).Count > 0)
        {
            opponentProfile = currentMatch.GetOpponentsProfiles(MultiplayerController.Instance.profile.serverId.GetHashCode())[0];
            opponentMultiplayerPlayerInfo = new MultiplayerPlayerInfo(
				opponentProfile.facebookId, 
				opponentProfile.facebookName,
				opponentProfile.serverId, 
				MultiplayerController.Instance.GetTeamNameByID(opponentProfile.data.teamId1, opponentProfile.data.teamId2), 
				opponentProfile.level, 
				opponentProfile.name,
				opponentProfile.surname,
				opponentProfile.facebookPicUrl);
            
            // profileId is the server id used below to find the opponent's slot in the current
            // turn.
            profileId = opponentProfile.serverId;
        }
        else
        {
            opponentPlayer = currentMatch.GetInviteByIndex(0);
            opponentMultiplayerPlayerInfo = new MultiplayerPlayerInfo(opponentPlayer.facebookId, opponentPlayer.facebookName, "invalid-id", String.Empty, 0, String.Empty, string.Empty, opponentPlayer.facebookPicUrl);
            profileId = opponentPlayer.serverId;
        }

        MultiplayerMatchStateEnum temporaryMultiplayerMatchState = MultiplayerMatchStateEnum.WAITING;
        MultiplayerPlayerStatistics temporaryPlayerStatistics = new MultiplayerPlayerStatistics(0, 0, 0, 0, 0);
        MultiplayerPlayerStatistics temporaryOpponentStatistics = new MultiplayerPlayerStatistics(0, 0, 0, 0, 0);

        // A WAITING match shows zero goals and zero statistics on both sides. Its state is WAITING
        // when the local profile has already joined, and JOIN otherwise.
        if (currentMatch.status == ServerMatchStatus.WAITING && iJoinMatchesList != null)
        {
            MultiplayerMatchTeamInfo multiplayerTeamInfo = new MultiplayerMatchTeamInfo(temporaryPlayerInfo, 0, temporaryPlayerStatistics);
            MultiplayerMatchTeamInfo multiplayerOpponentTeamInfo = new MultiplayerMatchTeamInfo(opponentMultiplayerPlayerInfo, 0, temporaryOpponentStatistics);
            if (currentMatch.IsJoinedBy(temporaryProfile))
            {
                temporaryMultiplayerMatchState = MultiplayerMatchStateEnum.WAITING;
            }
            else
            {
                temporaryMultiplayerMatchState = MultiplayerMatchStateEnum.JOIN;
            }
    
            MultiplayerMatchInfo multiplayerMatchInfo = new MultiplayerMatchInfo(multiplayerTeamInfo, multiplayerOpponentTeamInfo, temporaryMultiplayerMatchState, currentMatch);
            iJoinMatchesList.Add(multiplayerMatchInfo);
        }
        else
        {
            // Statistics come from the current turn's slots, first the local player's and then the
            // opponent's, each found by server id.
            Slot currentSlot = currentMatch.currentTurn.GetSlotByProfileId((MultiplayerController.Instance.profile.serverId));
            temporaryPlayerStatistics = new MultiplayerPlayerStatistics(
				currentSlot.Occasion,
				currentSlot.Success,
				currentSlot.Failure,
				currentSlot.PlayerGoal,
				currentSlot.OpponentGoal);

            currentSlot = currentMatch.currentTurn.GetSlotByProfileId(profileId);
  			temporaryOpponentStatistics = new MultiplayerPlayerStatistics(
				currentSlot.Occasion,
				currentSlot.Success,
				currentSlot.Failure,
				currentSlot.PlayerGoal,
				currentSlot.OpponentGoal);

            // Each side's goals are its own slot's PlayerGoal plus the other slot's OpponentGoal.
            // For example, with a local PlayerGoal of 2 and OpponentGoal of 1, and an opponent
            // PlayerGoal of 3 and OpponentGoal of 1, the local side gets 2+1=3 and the opponent
            // 1+3=4.
            MultiplayerMatchTeamInfo multiplayerTeamInfo = new MultiplayerMatchTeamInfo(
				temporaryPlayerInfo,
				temporaryPlayerStatistics.PlayerGoal + temporaryOpponentStatistics.OpponentGoal,
				temporaryPlayerStatistics);

            MultiplayerMatchTeamInfo multiplayerOpponentTeamInfo = new MultiplayerMatchTeamInfo(
				opponentMultiplayerPlayerInfo,
				temporaryPlayerStatistics.OpponentGoal + temporaryOpponentStatistics.PlayerGoal,
				temporaryOpponentStatistics);

            // ACTIVE and RUNNING matches go to the in-progress list. The state is RESIGN when the
            // local player's slot has resigned, even though the match itself is still running.
            if ((currentMatch.status == ServerMatchStatus.ACTIVE || currentMatch.status == ServerMatchStatus.RUNNING) && iMatchesInProgressList != null)
            {
                if (currentMatch.currentTurn.GetSlotByProfileId(temporaryProfile.serverId).status == ServerSlotStatus.RESIGNED)
                {
                    temporaryMultiplayerMatchState = MultiplayerMatchStateEnum.RESIGN;
                }
                else
                {
                    temporaryMultiplayerMatchState = MultiplayerMatchStateEnum.IN_PROGRESS;
                }

                MultiplayerMatchInfo multiplayerMatchInfo = new MultiplayerMatchInfo(multiplayerTeamInfo, multiplayerOpponentTeamInfo, temporaryMultiplayerMatchState, currentMatch);

                iMatchesInProgressList.Add(multiplayerMatchInfo);
            }
            else if (currentMatch.status == ServerMatchStatus.RESIGNED)
            {
                temporaryMultiplayerMatchState = MultiplayerMatchStateEnum.RESIGN;
            }
            else
            {
                if (iCompletedMatchesList != null)
                {
                    // Every other status counts as finished, and the result comes from comparing
                    // goals. In the example above, 3 against 4 gives LOSS, and equal goals give
                    // DRAW.
                    if (multiplayerTeamInfo.goals > multiplayerOpponentTeamInfo.goals)
                    {
                        temporaryMultiplayerMatchState = MultiplayerMatchStateEnum.VICTORY;
                    }
                    else if (multiplayerTeamInfo.goals < multiplayerOpponentTeamInfo.goals)
                    {
                        temporaryMultiplayerMatchState = MultiplayerMatchStateEnum.LOSS;
                    }
                    else
                    {
                        temporaryMultiplayerMatchState = MultiplayerMatchStateEnum.DRAW;
                    }

                    MultiplayerMatchInfo multiplayerMatchInfo = new MultiplayerMatchInfo(multiplayerTeamInfo, multiplayerOpponentTeamInfo, temporaryMultiplayerMatchState, currentMatch);

                    iCompletedMatchesList.Add(multiplayerMatchInfo);
                }
            }
        }
    }



    /// <summary>
    /// gridIndex is shared across all three categories, so grid entries are reused in order:
    /// in-progress first, then join, then completed. When this finishes, it equals the number of
    /// entries written.
    /// </summary>
    private void CreateUI(List<MultiplayerMatchInfo> iMatchesInProgressList, List<MultiplayerMatchInfo> iCompletedMatchesList, List<MultiplayerMatchInfo> iJoinMatchesList)
    {
       	int gridIndex = 0;

       	if (iMatchesInProgressList.Count > 0)
       	{
           	InstantiateAllMatchDescription(iMatchesInProgressList, LanguageLabelManager.Instance().GetText("Multiplayer-WaitingForTheOpponentKey"), ref gridIndex);
       	}
		
	   	if (iJoinMatchesList.Count > 0)
       	{
           	InstantiateAllMatchDescription(iJoinMatchesList, LanguageLabelManager.Instance().GetText("Multiplayer-JoinMatchKey"), ref gridIndex);
       	}

       	if (iCompletedMatchesList.Count > 0)
       	{
           	InstantiateAllMatchDescription(iCompletedMatchesList, LanguageLabelManager.Instance().GetText("Multiplayer-CompletedMatchesKey"), ref gridIndex);
       	}

		// Grid entries beyond the ones written this time are destroyed.
		ResizeGridElem(gridIndex);
		UpdateLabelStatusMatch();
    }

	/// <summary>
	/// Reads the fields rather than parameters; CreateList passes those same fields to CreateUI, so
	/// the check matches what was just drawn.
	/// </summary>
	private void UpdateLabelStatusMatch() 
	{
		if (matchesInProgressList.Count == 0 && completedMatchesList.Count == 0 && joinMatchesList.Count == 0)
		{
			infoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-NoMatchFoundedKey");
		} 
	}

	/// <summary>
	/// Adds the random opponent.
	/// </summary>
	/// <param name="match">Match.</param>
	public void AddRandomOpponent(Multiplayer.Match match)
	{
		// The match argument is not used: the whole list is fetched again from the server.
		RefreshMatchList();
	}


    #region MatchesFiller

    /// <summary>
    /// Assumes a non-empty list, because it indexes [0]; CreateUI only calls it when Count &gt; 0.
    /// Only the first entry of a category carries the category title, and the rest get an empty
    /// title.
    /// </summary>
    void InstantiateAllMatchDescription(List<MultiplayerMatchInfo> i_matchInfoList, string listTitle, ref int gridIndex)
    {
        UpdateMatchDescription(i_matchInfoList[0], listTitle, ref gridIndex);

        for (int ii = 1; ii < i_matchInfoList.Count; ii++)
        {
            UpdateMatchDescription(i_matchInfoList[ii], String.Empty, ref gridIndex);
        }
    }

    void UpdateMatchDescription(MultiplayerMatchInfo i_matchInfo, string listTitle, ref int gridIndex)
    {
        // Reuses an existing entry when one is present at gridIndex and instantiates a new one
        // only past the end. For example, with 3 stored entries, indexes 0 to 2 are updated and
        // index 3 creates a fourth.
        if (gridIndex > m_gridObjectsList.Count - 1)
        {
            GameObject go_friendMatchDescription = Instantiate(matchDescriptionPrefab) as GameObject;
            go_friendMatchDescription.transform.parent = matchesGrid.transform;
            go_friendMatchDescription.transform.localScale = Vector3.one;

            FriendMatchDescriptionController currentMatchInfo = go_friendMatchDescription.GetComponent<FriendMatchDescriptionController>();
            m_gridObjectsList.Add(currentMatchInfo);
            currentMatchInfo.UpdateInfo(i_matchInfo, OnMatchPressed, listTitle);
        }
        else
        {
            m_gridObjectsList[gridIndex].UpdateInfo(i_matchInfo, OnMatchPressed, listTitle);
        }
            
        gridIndex++;
        // Clearing the label on each entry removes the please-wait text once anything is shown.
        infoLabel.text = String.Empty;
    }

	void ResizeGridElem (int gridIndex)
	{
		if (gridIndex < m_gridObjectsList.Count)
		{
			// Removes entries from the end back down to gridIndex so that earlier indexes stay
			// valid. For example, with 5 entries and gridIndex 3, indexes 4 and then 3 are
			// destroyed.
			for (int ii = m_gridObjectsList.Count - 1; ii >= gridIndex; ii--) 
			{
				FriendMatchDescriptionController matchDescription = m_gridObjectsList[ii];
				GameObject goMatchDescription = matchDescription.gameObject;
				Destroy(goMatchDescription);    
				m_gridObjectsList.RemoveAt(ii);
			}
		}
	}

    void OnMatchPressed(MultiplayerMatchInfo i_matchInfo)
    {
        // The selected match is stored on the controller before the pages are shown, so the
        // single-match page opened here has it available.
        MultiplayerController.Instance.CurrentMatchInfo = i_matchInfo;
        UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, new int[]
			{
				"PageMultiplayerSingleMatchMC".GetHashCode(),
				"PageMultiplayerSideBarMC".GetHashCode()
			});
    }

    #endregion

    #region Buttons

    public void RefreshMatchList()
    {
		// CreateList runs when UpdateMatchList calls it back, not before this method returns.
		MultiplayerController.Instance.UpdateMatchList(CreateList);
    }

    #endregion
}
