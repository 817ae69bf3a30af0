/*
 * Builds the Facebook friends challenge grid and starts friend matches from it. Initialize clears
 * the rows, refreshes the multiplayer match list, and then GenerateFriendList fills the grid,
 * either from the cached friend list or after fetching it while UI input is blocked behind a
 * refresh overlay. Each friend row gets the active match and profile found for that friend, and an
 * invite button is always added as the last row. Pressing a row's challenge button opens the
 * game-mode menu, and choosing a mode creates the friend match. The static already-challenged
 * lookups are also used by leaderboard rows.
 */
using UnityEngine;
using System.Collections.Generic;
using SocialLib;
using FootballManagement;

public class FacebookFriendsChallengeController : MonoBehaviour 
{
	[SerializeField]
	private GameObject						m_challengeFriendContainerPrefab;
	[SerializeField]
	private GameObject						m_inviteFriendsPrefab;
	[SerializeField]
	private UIGrid							m_uiGrid;
	[SerializeField]
	private UILabel							m_infoLabel;
	/// <summary>
	/// Holds every row object this controller instantiated under the grid; ClearList destroys them
	/// and empties the list.
	/// </summary>
	private List<GameObject>				m_gridObjectsList;
	private FacebookSocial					m_fbSocialRef;
	
	private void Awake()
	{
		m_fbSocialRef 			= SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);
	}

	public void Initialize()
	{
		// The match list is refreshed before the grid is built because CreateList's
		// already-challenged checks read GetCurrentMatchList.
		m_infoLabel.text		= LanguageLabelManager.Instance().GetText("Multiplayer-PleaseWaitKey");
		
		if (m_gridObjectsList == null)
		{
			m_gridObjectsList	= new List<GameObject>();
		}
		else
		{
			ClearList();
		}
		
		for (int i = 0; i < m_gridObjectsList.Count; ++i)
		{
			m_gridObjectsList[i].gameObject.SetActive(false);
		}
		
		Multiplayer.MultiplayerController.Instance.UpdateMatchList(OnUpdateFinished);
	}
	
	private void OnUpdateFinished(List<Multiplayer.Match> i_matchesUpdated)
	{
		GenerateFriendList();		
	}

	public void GenerateFriendList()
	{
		// A cached friend list avoids the network. Otherwise colliders are disabled and the
		// refresh overlay is shown until FacebookGetFriendsListCallback undoes both.
		if (m_fbSocialRef.isFriendListAvailable == true)
		{
			CreateList();
		}
		else
		{
			UIController.Menu.DisableUIColliders();
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());
			m_fbSocialRef.FacebookGetFriendsList(FacebookGetFriendsListCallback);
		}
	}
	
	private void FacebookGetFriendsListCallback(SocialNetwork i_network, CallbackResult i_result, object i_info)
	{
		Debug.Log ("##### i_result " + i_result + " #####");
		
		// Any result other than Error counts as success. On Error the grid gets only the invite
		// button, so the player can still invite friends.
		if (i_result != CallbackResult.Error)
		{
			CreateList();
		}
		else
		{
			m_infoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-FailedRetrivingFriendsListKey");
			
			GameObject inviteButtonGO 					= Instantiate(m_inviteFriendsPrefab) as GameObject;
			inviteButtonGO.transform.parent 			= (m_uiGrid.transform);
			inviteButtonGO.transform.localScale 		= Vector3.one;
			FacebookInviteFriendsButtonController igc 	= inviteButtonGO.GetComponent<FacebookInviteFriendsButtonController>();
			igc.Initialize();
			
			m_gridObjectsList.Add(inviteButtonGO);
			
			m_uiGrid.repositionNow 						= true;
		}
		
		// This runs on both branches, so the overlay and the disabled colliders from
		// GenerateFriendList are always restored.
		UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
		UIController.Menu.EnableUIColliders();
	}
	
	private void ClearList()
	{
		for (int i = 0; i < m_gridObjectsList.Count; ++i)
		{
			Destroy(m_gridObjectsList[i]);
		}
		m_gridObjectsList.Clear();
	}
	
	/// <summary>
	/// Adds one row per friend in FriendsInfo order and then appends the invite button, before
	/// asking the grid to lay out. Existing rows are not removed here; Initialize removes them
	/// through ClearList first.
	/// </summary>
	private void CreateList()
	{	
		for (int i = 0; i < m_fbSocialRef.FriendsInfo.Count; ++i)
		{	
			FacebookFriendInfo fbi 			= m_fbSocialRef.FriendsInfo[i];
			
			Multiplayer.Match fMatch 		= null;
			Multiplayer.Profile fProfile 	= null;
			// When the friend has no open match, fMatch and fProfile stay null and the row is
			// built as challengeable.
			if (CheckAlreadyChallengedFriend(fbi.FacebookId, ref fMatch, ref fProfile))
			{
			}
			
			GameObject challengeFriendContainerGO 		= Instantiate(m_challengeFriendContainerPrefab) as GameObject;
			challengeFriendContainerGO.transform.parent = (m_uiGrid.transform);
			challengeFriendContainerGO.transform.localScale = Vector3.one;
			FriendContainerController fcc 				= challengeFriendContainerGO.GetComponent<FriendContainerController>();
			fcc.Initialize(fbi, fMatch, fProfile, OnButtonChallengePressed);
			
			m_gridObjectsList.Add(challengeFriendContainerGO);
		}
		
		GameObject inviteButtonGO 					= Instantiate(m_inviteFriendsPrefab) as GameObject;
		inviteButtonGO.transform.parent 			= (m_uiGrid.transform);
		inviteButtonGO.transform.localScale 		= Vector3.one;
		FacebookInviteFriendsButtonController igc 	= inviteButtonGO.GetComponent<FacebookInviteFriendsButtonController>();
		igc.Initialize();
		
		m_gridObjectsList.Add(inviteButtonGO);

		m_uiGrid.repositionNow 						= true;
		m_infoLabel.text							= string.Empty;

		m_uiGrid.repositionNow = true;
	}

	public static bool CheckAlreadyChallengedProfile(string        i_profileId                                       )
	{
		Multiplayer.Match   fMatch = null;
		Multiplayer.Profile profile = null;
		return CheckAlreadyChallengedProfile(i_profileId, ref fMatch, ref profile);
	}


	/// <summary>
	/// Skips closed, expired and resigned matches and returns the first remaining match that holds
	/// a profile with this server ID. Both ref outputs are reset to null first, so a false result
	/// always leaves them null.
	/// </summary>
	public static bool CheckAlreadyChallengedProfile(string        i_profileId,
	                                                 ref Multiplayer.Match   friendMatch, 
	                                                 ref Multiplayer.Profile friendProfile)
	{
		friendMatch = null;
		friendProfile = null;  
		
		List<Multiplayer.Match> matchList = Multiplayer.MultiplayerController.Instance.GetCurrentMatchList();
		
		Multiplayer.Profile profile = null;
		Multiplayer.Player  player  = null;
		
		for (int i = 0; i < matchList.Count; ++i)
		{
			if (matchList[i].status == Multiplayer.ServerMatchStatus.CLOSED ||
			    matchList[i].status == Multiplayer.ServerMatchStatus.EXPIRED ||
			    matchList[i].status == Multiplayer.ServerMatchStatus.RESIGNED)
			{
				continue;
			}

			profile = matchList[i].GetProfileByServerId(i_profileId);

			if (profile != null)
			{
					friendMatch = matchList[i];
					friendProfile = profile;
					return true;
			}
		}
		return false;
	}

	public static bool CheckAlreadyChallengedFriend(string i_friendID)
	{
		Multiplayer.Match   fMatch = null;
		Multiplayer.Profile profile = null;
		return CheckAlreadyChallengedFriend(i_friendID, ref fMatch, ref profile);
	}
	
	
	/// <summary>
	/// Same search by Facebook ID, except a match also counts when the friend only holds a pending
	/// invite in it. In that case friendMatch is set but friendProfile stays null. Within one
	/// match, a joined profile is checked before an invite.
	/// </summary>
	public static bool CheckAlreadyChallengedFriend(string i_friendID, 
													ref Multiplayer.Match   friendMatch, 
	                                                ref Multiplayer.Profile friendProfile         )
	{
		friendMatch = null;
		friendProfile = null;  
		
		List<Multiplayer.Match> matchList = Multiplayer.MultiplayerController.Instance.GetCurrentMatchList();
		
		Multiplayer.Profile profile = null;
		Multiplayer.Player  player  = null;
		
		for (int i = 0; i < matchList.Count; ++i)
		{
			if (matchList[i].status == Multiplayer.ServerMatchStatus.CLOSED ||
			    matchList[i].status == Multiplayer.ServerMatchStatus.EXPIRED ||
			    matchList[i].status == Multiplayer.ServerMatchStatus.RESIGNED)
			{
				continue;
			} 
			
			profile = matchList[i].GetProfileByFacebookId(i_friendID);
			
			if (profile != null)
			{
					friendMatch = matchList[i];
					friendProfile = profile;
					return true;
			}
			
			player  = matchList[i].GetInviteByFacebookId(i_friendID);
			
			if (player != null)
			{
				friendMatch = matchList[i];
				return true;
			}
		}
		return false;
	}

	private void OnButtonChallengePressed(FacebookFriendInfo fbFriendInfo)
	{	
		// Stores the friend as the current opponent and hooks the game-mode menu before showing
		// it. The chosen mode then creates the match through
		// MultiplayerMatchCreatorFacebookFriend. Assigning OnMatchTypeSelected replaces any
		// earlier handler.
		Multiplayer.Player opponentInfo 		= new Multiplayer.Player(fbFriendInfo.FacebookId, fbFriendInfo.FacebookName, fbFriendInfo.FacebookPictureUrl);

		UIMenu.MultiplayerGameModeMC mpGameMode = UIController.Menu.GetMenuContent<UIMenu.MultiplayerGameModeMC>("MultiplayerGameModeMC".GetHashCode());

		Multiplayer.MultiplayerController.Instance.currentOpponentPlayer = opponentInfo;
		mpGameMode.OnMatchTypeSelected = delegate(Multiplayer.MultiplayerMatchType gameMode) {

			Multiplayer.MultiplayerMatchCreator fmc = new Multiplayer.MultiplayerMatchCreatorFacebookFriend(opponentInfo, gameMode, OnInviteFinished);
			fmc.CreateMatch();
		};
		UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, "MultiplayerGameModeMC".GetHashCode());		
	}
	
	private void OnInviteFinished()
	{
		// After the match is created, shows the single-match page with the multiplayer sidebar in
		// the configurator bar.
		UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar,
		                                         "PageMultiplayerSingleMatchMC".GetHashCode(),
		                                         "PageMultiplayerSideBarMC".GetHashCode());
	}
	
	private void OnMatchCreated(List<Multiplayer.Match> i_matchesUpdated)
	{
		Initialize();
	}
}
