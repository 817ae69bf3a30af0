/*
 * Drives the invite-friends row, which sends a Facebook app request. Initialize must run before a
 * press because it fetches the Facebook social reference, and the request callback re-enables UI
 * colliders whatever the result.
 */
using UnityEngine;
using SocialLib;
using FootballManagement;

public class FacebookInviteFriendsButtonController : MonoBehaviour 
{
	private const string 		appnonusers			= "";
	
	private FacebookSocial 		m_fbSocialRef;
	private bool 				m_isInitialized;

	public void Initialize()
	{
		m_fbSocialRef 					= SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);
		UIController.Menu.EnableUIColliders();
		m_isInitialized 				= true;
	}
	
	private void AppRequestCallback(SocialNetwork i_network, CallbackResult i_res, object i_info)
	{
		UIController.Menu.EnableUIColliders();
	}

	public void OnInviteFriendsPressed()
	{
		m_fbSocialRef.FacebookAppRequest("Play to Soccer Hero", "Soccer Hero", string.Empty, null, AppRequestCallback);
	}
}
