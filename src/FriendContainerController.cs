/*
 * Fills one friend row in the challenge grid: the name, a picture download, and the challenge
 * button state. A non-null match marks the friend as already challenged, which greys the button
 * out and removes its collider. Pressing the button passes the friend info, with the loaded
 * picture attached, back to the grid's handler.
 */
using UnityEngine;
using UIMenu;
using Facebook;
using System;
using Multiplayer;
using Match = Multiplayer.Match;
using FootballManagement;

public class FriendContainerController : MonoBehaviour 
{
	[SerializeField]
	private FacebookPictureLoader 						m_facebookPictureLoader;
	[SerializeField]
	private UILabel 									m_profileNameLabel;
	[SerializeField]
	private UILabel 									m_facebookName;
	[SerializeField]
	private UILabel 									m_teamName;	
	[SerializeField]
	private UILabel 									m_profileLevel;
	[SerializeField]
	private UISprite									m_matchActive;
	[SerializeField]
	private UIButton									m_challengeButton;
	[SerializeField]
	private UISprite									m_challengeButtonImage;
	[SerializeField]
	private UILabel										m_challengeButtonLabel;
	[SerializeField]
	private Collider									m_challengeButtonCollider;
	[SerializeField]
	private Color										m_challengeButtonImageActive;
	[SerializeField]
	private Color										m_challengeButtonImageInactive;
	[SerializeField]
	private Color										m_challengeButtonLabelActive;
	[SerializeField]
	private Color										m_challengeButtonLabelInactive;

	private FacebookFriendInfo							fbInfo;
	private System.Action<FacebookFriendInfo>			onButtonPressed;

	public void Initialize(FacebookFriendInfo ifbInfo, Match friendMatch, Profile friendProfile, System.Action<FacebookFriendInfo> callback)
	{	
		m_profileNameLabel.text 								= ifbInfo.FacebookName;
		m_facebookPictureLoader.DownloadFacebookPicture(ifbInfo.FacebookId);
		m_profileNameLabel.enabled								= true;
		m_facebookName.enabled									= false;
		m_teamName.enabled										= false;
		m_profileLevel.enabled									= false;
		// A match found only through a pending invite, with no profile, still marks the row as
		// challenged.
		m_matchActive.enabled									= (friendMatch != null);

		// Name, level and team are shown only for a profile with freezed set; otherwise only the
		// profile name label stays visible.
		if (friendProfile != null && friendProfile.freezed == true)
		{
			m_facebookName.text									= ifbInfo.FacebookName;
			m_profileLevel.text 								= LanguageLabelManager.Instance().GetText("Level") + ": " + friendProfile.level.ToString();
			TeamId id 											= new TeamId(friendProfile.data.teamId1, friendProfile.data.teamId2);
			// The team is resolved from the profile's two team ID parts, and LoadTeamsAsset is
			// passed as the reaction when the team is not found.
			Team team 											= ManagementDataManager.GetInstance().GetTeamById(id, TeamNotFoundReaction.LoadTeamsAsset);
			m_teamName.text										= team.Data.Name;

			
			m_profileNameLabel.enabled							= false;
			m_facebookName.enabled								= true;
			m_teamName.enabled									= true;
			m_profileLevel.enabled								= true;
		}

		// Challenged rows take the inactive colours and lose the collider, so the button cannot be
		// pressed.
		m_challengeButtonImage.color							= m_matchActive.enabled ? m_challengeButtonImageInactive : m_challengeButtonImageActive;
		m_challengeButtonLabel.color							= m_matchActive.enabled ? m_challengeButtonLabelInactive : m_challengeButtonLabelActive;
		m_challengeButtonCollider.enabled						= !m_matchActive.enabled;

		onButtonPressed											= callback;
		fbInfo 													= ifbInfo;
	}
	
	public void OnButtonPressed()
	{
		if (m_matchActive.enabled == false)
		{
			// The picture is null if the download has not finished yet.
			fbInfo.FacebookProfileImage 						= m_facebookPictureLoader.localTexture;
			onButtonPressed(fbInfo);
		}
	}
}
