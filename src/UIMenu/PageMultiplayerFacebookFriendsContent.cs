using UnityEngine;

namespace UIMenu
{
	/// <summary>
	/// Facebook friends page, opened from the match list: each time it is shown the friends list
	/// is built again, marking the friends already challenged.
	/// </summary>
	public class PageMultiplayerFacebookFriendsContent : IMenuContent
	{
		[SerializeField] FacebookFriendsChallengeController friendsChallengeController;

		protected override void InternalActivate()
		{
			gameObject.SetActive(true);
			friendsChallengeController.Initialize();
		}
	}
}
