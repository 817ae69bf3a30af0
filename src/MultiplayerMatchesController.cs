/*
 * Shows the local player's matches as a grid of category headings and entries, opens a chosen
 * match in a detail view, and shares a screen capture to Facebook. Initialize wires the back
 * button and loads the list. RefreshMatchList destroys every grid object and asks
 * MultiplayerController for matches, with CreateList as the callback that groups them as
 * in-progress, join, completed and resigned. m_isWatchingMatch decides what back does: return to
 * the list and reload, or clear the grid and reset for the next Initialize. Sharing reads pixels
 * at frame end, then uploads them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Multiplayer;
using calveTec.Multiplayer;
using UnityEngine;

/// <summary>
/// Multiplayer matches controller.
/// </summary>
public class MultiplayerMatchesController : MonoBehaviour
{
    /// <summary>
    /// The go friend match description prefab.
    /// </summary>
    [SerializeField]
    private GameObject m_friendMatchDescriptionPrefab;

    /// <summary>
    /// The go matches category label prefab.
    /// </summary>
    [SerializeField]
    private GameObject m_matchesCategoryLabelPrefab;

    /// <summary>
    /// The go match selection field.
    /// </summary>
    [SerializeField]
    private GameObject m_matchSelectionField;

    /// <summary>
    /// The match view field controller.
    /// </summary>
    [SerializeField]
    private FacebookMatchViewFiller m_matchViewFieldFiller;

    /// <summary>
    /// The ui grid.
    /// </summary>
    [SerializeField]
    private UIGrid m_uiGrid;

    /// <summary>
    /// The scroll bar.
    /// </summary>
    [SerializeField]
    private UIScrollBar m_scrollBar;

    /// <summary>
    /// The info label.
    /// </summary>
    [SerializeField]
    private UILabel m_infoLabel;

    /// <summary>
    /// The screen capture field widget.
    /// </summary>
    [SerializeField]
    private UIWidget m_screenCaptureFieldWidget;

    /// <summary>
    /// The test texture.
    /// </summary>
    [SerializeField]
    private UITexture m_testTexture;

    /// <summary>
    /// The m_g rid objects list.
    /// </summary>
    private List<GameObject> m_gridObjectsList;

    /// <summary>
    /// The m_player info.
    /// </summary>
    private MultiplayerPlayerInfo m_playerInfo;

    /// <summary>
    /// The m_fb social ref.
    /// </summary>
    private SocialLib.FacebookSocial m_fbSocialRef;

    /// <summary>
    /// The photo texture.
    /// </summary>
    private Texture2D m_photoCapturedTexture;

    /// <summary>
    /// Owns the back-button behaviour: Initialize registers OnBackPressed with it, and
    /// OnMatchPressed switches it to its alternate back button.
    /// </summary>
    private MultiplayerMatchInProgressUndoCommand m_multiplayerMatchInProgressUndoCommand;

    /// <summary>
    /// The m_is watching match.
    /// </summary>
    private bool m_isWatchingMatch;

    /// <summary>
    /// The is still alive.
    /// </summary>
    private bool m_isStillAlive;

    /// <summary>
    /// Runs setup only when m_isStillAlive is false, that is, on the first call or after
    /// OnBackPressed has reset the controller. Storing the undo command and hiding the test texture
    /// happen on every call.
    /// </summary>
    public void Initialize(MultiplayerMatchInProgressUndoCommand ow_multiplayerMatchInProgressUndoCommand)
    {
        m_multiplayerMatchInProgressUndoCommand = ow_multiplayerMatchInProgressUndoCommand;
        m_testTexture.parent.gameObject.SetActive(false);

        // The view starts on the selection field with the detail view hidden; OnMatchPressed and
        // OnBackPressed swap the two.
        if (!m_isStillAlive)
        {
            m_multiplayerMatchInProgressUndoCommand.Initialize(OnBackPressed);
            m_matchViewFieldFiller.gameObject.SetActive(false);
            m_matchSelectionField.SetActive(true);

            m_fbSocialRef = SocialLib.SocialManager.Instance.GetSocial<SocialLib.FacebookSocial>(SocialLib.SocialNetwork.Facebook);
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

            m_infoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-PleaseWaitKey");
            
            // The list must exist before RefreshMatchList, because ClearList iterates over it.
            // OnBackPressed sets it to null, so it is created again here.
            if (m_gridObjectsList == null)
            {
                m_gridObjectsList = new List<GameObject>();
            }

            RefreshMatchList();

            m_isStillAlive = true;
        }
    }

    #region MatchesFiller

    /// <summary>
    /// Destroys every grid child, headings included, since InstantiateMatchCategoryLabelInGrid and
    /// InstantiateFriendDescriptionsInGrid both add to this list.
    /// </summary>
    private void ClearList()
    {
        for (int ii = 0; ii < m_gridObjectsList.Count; ii++)
        {
            Destroy(m_gridObjectsList[ii]);
        }

        m_gridObjectsList.Clear();
    }

    /// <summary>
    /// Callback for UpdateMatchList. Unlike the other match list, it builds a separate resigned
    /// group and creates fresh grid objects every time, since RefreshMatchList has already cleared
    /// the old ones.
    /// </summary>
    private void CreateList(List<Multiplayer.Match> matchList)
    {
        m_infoLabel.text = String.Empty;

        List<MultiplayerMatchInfo> matchesInProgressList = new List<MultiplayerMatchInfo>();
        List<MultiplayerMatchInfo> completedMatchesList = new List<MultiplayerMatchInfo>();
		List<MultiplayerMatchInfo> joinMatchesList = new List<MultiplayerMatchInfo>();
		List<MultiplayerMatchInfo> resignedMatchesList = new List<MultiplayerMatchInfo>();

        for (int mm = 0; mm < matchList.Count; mm++)
        {
            #region Main info

            Multiplayer.Match currentMatch = matchList[mm];

            // The local player's profile within this match, found by the controller profile's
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

            // The first opponent profile is used when one exists. Otherwise the first invite
            // supplies only the Facebook id, name and picture, and the rest get fixed values.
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
            }
            else
            {
                opponentPlayer = currentMatch.GetInviteByIndex(0);
                opponentMultiplayerPlayerInfo = new MultiplayerPlayerInfo(opponentPlayer.facebookId, opponentPlayer.facebookName, "invalid-id", String.Empty, 0, String.Empty, string.Empty, opponentPlayer.facebookPicUrl);
            }
			MultiplayerMatchStateEnum temporaryMultiplayerMatchState = MultiplayerMatchStateEnum.WAITING;
			MultiplayerPlayerStatistics temporaryPlayerStatistics = new MultiplayerPlayerStatistics(0, 0, 0, 0, 0);
			MultiplayerPlayerStatistics temporaryOpponentStatistics = new MultiplayerPlayerStatistics(0, 0, 0, 0, 0);

			#endregion

			#region Pending

            // A WAITING match gets zero goals and zero statistics. Its state is WAITING when the
            // local profile has joined, and JOIN otherwise; both cases go to the join group.
            if (currentMatch.status == ServerMatchStatus.WAITING)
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
                
                joinMatchesList.Add(multiplayerMatchInfo);
			} 
			else 
			{
			#endregion

			#region Not Pending
                // Statistics are read from the current turn's slots, first the local player's and
                // then the opponent's.
                Slot currentSlot = currentMatch.currentTurn.GetSlotByProfileId((MultiplayerController.Instance.profile.serverId));
                temporaryPlayerStatistics = new MultiplayerPlayerStatistics(
					currentSlot.Occasion,
					currentSlot.Success,
					currentSlot.Failure,
					currentSlot.PlayerGoal,
					currentSlot.OpponentGoal);
				
	            // The opponent's slot is looked up with the opponent profile's server id, which is
	            // only set in the branch where an opponent profile was found.
	            currentSlot = currentMatch.currentTurn.GetSlotByProfileId(opponentProfile.serverId);
				temporaryOpponentStatistics = new MultiplayerPlayerStatistics(
					currentSlot.Occasion,
					currentSlot.Success,
					currentSlot.Failure,
					currentSlot.PlayerGoal,
					currentSlot.OpponentGoal);

                // Goals add a side's own PlayerGoal to the other slot's OpponentGoal. For example,
                // a local PlayerGoal of 1 plus an opponent OpponentGoal of 2 gives 3 for the local
                // side.
                MultiplayerMatchTeamInfo multiplayerTeamInfo = new MultiplayerMatchTeamInfo(
					temporaryPlayerInfo, 
					temporaryPlayerStatistics.PlayerGoal + temporaryOpponentStatistics.OpponentGoal, 
					temporaryPlayerStatistics);

                MultiplayerMatchTeamInfo multiplayerOpponentTeamInfo = new MultiplayerMatchTeamInfo(
					opponentMultiplayerPlayerInfo, 
					temporaryPlayerStatistics.OpponentGoal + temporaryOpponentStatistics.PlayerGoal, 
					temporaryOpponentStatistics);

                // ACTIVE and RUNNING matches go to the in-progress group, marked RESIGN when the
                // local slot has resigned.
                if (currentMatch.status == ServerMatchStatus.ACTIVE || currentMatch.status == ServerMatchStatus.RUNNING)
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

                    matchesInProgressList.Add(multiplayerMatchInfo);
                }
                else if (currentMatch.status == ServerMatchStatus.RESIGNED)
                {
					// Matches whose status is RESIGNED get their own group, shown last in the
					// grid.
					temporaryMultiplayerMatchState = MultiplayerMatchStateEnum.RESIGN;
					MultiplayerMatchInfo multiplayerMatchInfo = new MultiplayerMatchInfo(multiplayerTeamInfo, multiplayerOpponentTeamInfo, temporaryMultiplayerMatchState, currentMatch);
					resignedMatchesList.Add(multiplayerMatchInfo);
                }
                else
                {
                    // Any remaining status is treated as finished. VICTORY, LOSS or DRAW comes
                    // from comparing the two goal totals computed above; for example, 3 against 1
                    // gives VICTORY.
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

                    completedMatchesList.Add(multiplayerMatchInfo);
                }
			#endregion
			}
        }

		// Each non-empty group adds a heading object and then one entry per match, in the order
		// in-progress, join, completed, resigned.
		if (matchesInProgressList.Count > 0)
        {
			InstantiateMatchCategoryLabelInGrid(LanguageLabelManager.Instance().GetText("Multiplayer-WaitingForTheOpponentKey"));
			InstantiateFriendDescriptionsInGrid(matchesInProgressList);
        }

		if (joinMatchesList.Count > 0)
		{
			InstantiateMatchCategoryLabelInGrid(LanguageLabelManager.Instance().GetText("Multiplayer-JoinMatchKey"));
			InstantiateFriendDescriptionsInGrid(joinMatchesList);
		}

        if (completedMatchesList.Count > 0)
        {
			InstantiateMatchCategoryLabelInGrid(LanguageLabelManager.Instance().GetText("Multiplayer-CompletedMatchesKey"));
			InstantiateFriendDescriptionsInGrid(completedMatchesList);
        }

		if (resignedMatchesList.Count > 0)
		{
			InstantiateMatchCategoryLabelInGrid(LanguageLabelManager.Instance().GetText("Multiplayer-ResignedMatchesKey"));
			InstantiateFriendDescriptionsInGrid(resignedMatchesList);
		}

		// The no-match text appears only when all four groups are empty; otherwise the label stays
		// cleared from the start of CreateList.
		if (matchesInProgressList.Count == 0 && completedMatchesList.Count == 0 && joinMatchesList.Count == 0 && resignedMatchesList.Count == 0)
		{
			m_infoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-NoMatchFoundedKey");
		}

        m_uiGrid.repositionNow = true;
        // The list scrolls back to its start after every rebuild.
        m_scrollBar.value = 0;

		UIController.Menu.EnableUIColliders();
    }

    /// <summary>
    /// Category headings are grid children tracked in m_gridObjectsList, so ClearList destroys them
    /// together with the entries.
    /// </summary>
    void InstantiateMatchCategoryLabelInGrid(string i_text)
    {
        GameObject go_matchCategoryLabel = Instantiate(m_matchesCategoryLabelPrefab) as GameObject;
        go_matchCategoryLabel.transform.parent = m_uiGrid.transform;
        go_matchCategoryLabel.transform.localScale = Vector3.one;
        m_gridObjectsList.Add(go_matchCategoryLabel);

        UILabel matchCategoryLabelInfo = go_matchCategoryLabel.GetComponent<UILabel>();
        // The caller already passes translated text, so it is shown as it is.
        matchCategoryLabelInfo.text = i_text;
    }

    /// <summary>
    /// Each entry is parented to the grid at unit scale and tracked for ClearList.
    /// </summary>
    void InstantiateFriendDescriptionsInGrid(List<MultiplayerMatchInfo> i_matchInfoList)
    {
        for (int ii = 0; ii < i_matchInfoList.Count; ii++)
        {
            GameObject go_friendMatchDescription = Instantiate(m_friendMatchDescriptionPrefab) as GameObject;
            go_friendMatchDescription.transform.parent = m_uiGrid.transform;
            go_friendMatchDescription.transform.localScale = Vector3.one;
            m_gridObjectsList.Add(go_friendMatchDescription);
            // go_friendMatchDescription is declared inside the loop, so each lambda captures its
            // own entry. The entry's picture is read when it is pressed, not when it is created,
            // so a picture that loads later is still passed on.
            go_friendMatchDescription.GetComponent<FriendMatchDescriptionController>().UpdateInfo(i_matchInfoList[ii],
                i_matchInfo => OnMatchPressed(i_matchInfo, go_friendMatchDescription.GetComponentInChildren<FacebookPictureLoader>().localTexture));
        }
    }

    /// <summary>
    /// Swaps the selection field for the filled detail view and sets m_isWatchingMatch, so the next
    /// back press returns to the list.
    /// </summary>
    void OnMatchPressed(MultiplayerMatchInfo i_matchInfo, UnityEngine.Texture i_facebookOpponentProfilePicture)
    {
        m_testTexture.parent.gameObject.SetActive(false);
        m_matchViewFieldFiller.gameObject.SetActive(true);
        m_matchViewFieldFiller.FillFields(i_matchInfo, i_facebookOpponentProfilePicture);

        m_isWatchingMatch = true;
        m_matchSelectionField.SetActive(false);
        // Switches the undo command to its alternate back button while the detail view is open.
        m_multiplayerMatchInProgressUndoCommand.ActivateAlternateBackButton();
    }

    #endregion

    /// <summary>
    /// In the detail view, back closes it and reloads the list. In the list view, it destroys the
    /// grid, drops the list and clears m_isStillAlive, so the next Initialize repeats the full
    /// setup.
    /// </summary>
    void OnBackPressed()
    {
        if (m_isWatchingMatch)
        {
            m_isWatchingMatch = false;

            m_matchViewFieldFiller.gameObject.SetActive(false);
            m_matchSelectionField.SetActive(true);
            RefreshMatchList();
        }
        else
        {
            // After this, m_gridObjectsList is null, so RefreshMatchList must not be called before
            // Initialize runs again.
            ClearList();
            m_gridObjectsList = null;
            m_isStillAlive = false;
        }
    }

    #region Buttons

    /// <summary>
    /// Old grid objects are destroyed before the request, so the grid stays empty until CreateList
    /// runs.
    /// </summary>
    public void RefreshMatchList()
    {
        ClearList();
        MultiplayerController.Instance.UpdateMatchList(CreateList);
    }

    public void OnSharePressed()
    {
        StartCoroutine(GetPicture());
    }

    /// <summary>
    /// Coroutine started by OnSharePressed. It maps the capture widget from UI units to screen
    /// pixels, waits for the frame to finish rendering, reads those pixels into a texture, and
    /// shares it.
    /// </summary>
    IEnumerator GetPicture()
    {
        float left = m_screenCaptureFieldWidget.leftAnchor.absolute;
        float bottom = m_screenCaptureFieldWidget.bottomAnchor.absolute;
        float width = m_screenCaptureFieldWidget.width;
        float height = m_screenCaptureFieldWidget.height;
        float uiHeight = transform.root.GetComponent<UIRoot>().manualHeight;
        // uiWidth keeps the screen aspect ratio at the UIRoot's manual height, so both adjustments
        // reduce to Screen.height / uiHeight. For example, on a 1920x1080 screen with a manual
        // height of 720, uiWidth is 1280 and both factors are 1.5.
        float uiWidth = uiHeight * ((float)Screen.width / Screen.height);
        float heightAdjustment = Screen.height / uiHeight;
        float widthAdjustment = Screen.width / uiWidth;

        // With factor 1.5, a widget at left 100, bottom 50, width 400 and height 300 becomes the
        // pixel rect (150, 75, 600, 450), and the texture is 600x450.
        Rect rect = new Rect(left * widthAdjustment,
                             bottom * heightAdjustment,
                             width * widthAdjustment,
                             height * heightAdjustment);
        Texture2D textureToPost = new Texture2D((int)(width * widthAdjustment), (int)(height
                                                                              * heightAdjustment));

        // ReadPixels reads the current render target, so it waits until the frame has finished
        // rendering before copying.
        yield return new WaitForEndOfFrame();

        textureToPost.ReadPixels(rect, 0, 0);
        textureToPost.Apply();

        // Kept in a field so PermissionsRequestCallback can share the same capture after the
        // permission request returns.
        m_photoCapturedTexture = textureToPost;

        string publishActionsPermission = SocialLib.FacebookPermissions.ExtendedPermissions.publish_actions;

        // Shares immediately when publish_actions is already granted; otherwise it requests the
        // permission, and the share happens in PermissionsRequestCallback.
        if (m_fbSocialRef.FacebookHasPermission(publishActionsPermission))
        {
            SocialLib.SocialManager.Instance.GetSocial<SocialLib.FacebookSocial>(SocialLib.SocialNetwork.Facebook).FacebookPhotoShare(m_photoCapturedTexture, "Soccer Hero", "Una splendida partita!", OnPhotoUploaded);
        }
        else
        {
            m_fbSocialRef.FacebookPermissionsRequest(publishActionsPermission, PermissionsRequestCallback);
        }
    }

    /// <summary>
    /// An Error result only logs; any other result shares the stored capture with the same title
    /// and caption as the direct path.
    /// </summary>
    private void PermissionsRequestCallback(SocialLib.SocialNetwork i_network, SocialLib.CallbackResult i_res, object i_info)
    {
        if (i_res == SocialLib.CallbackResult.Error)
        {
            Debug.Log("Permissions denied " + i_info);
        }
        else
        {
            SocialLib.SocialManager.Instance.GetSocial<SocialLib.FacebookSocial>(SocialLib.SocialNetwork.Facebook).FacebookPhotoShare(m_photoCapturedTexture, "Soccer Hero", "Una splendida partita!", OnPhotoUploaded);
        }
    }

    /// <summary>
    /// On success, i_info is passed on as a string to FacebookPhotoInfo; a non-string value becomes
    /// null through the as cast.
    /// </summary>
    private void OnPhotoUploaded(SocialLib.SocialNetwork i_network, SocialLib.CallbackResult i_res, object i_info)
    {
        if (i_res == SocialLib.CallbackResult.Error)
        {
            Debug.Log("Error on FacebookPhotoShare: " + i_info);
        }
        else
        {
            SocialLib.SocialManager.Instance.GetSocial<SocialLib.FacebookSocial>(SocialLib.SocialNetwork.Facebook).FacebookPhotoInfo(i_info as string, OnPhotoInfoGetted);
        }
    }

    /// <summary>
    /// Only failures are acted on, by logging; a successful info lookup ends the share chain here.
    /// </summary>
    private void OnPhotoInfoGetted(SocialLib.SocialNetwork i_network, SocialLib.CallbackResult i_res, object i_info)
    {
        if (i_res == SocialLib.CallbackResult.Error)
        {
            Debug.Log("Error on FacebookPhotoInfo: " + i_info);
        }
    }

    #endregion
}
