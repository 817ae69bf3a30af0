/*
 * Drives the Facebook friend-matches screen. Initialize sets up the back handler, then uses a
 * cached Facebook friend list or requests one, and rebuilds the grid of match rows. Every spawned
 * object is tracked in m_gridObjectsList so that ClearList can destroy it. Pressing a match swaps
 * the selection panel for a detail view, and OnBackPressed undoes one level per press, tearing the
 * screen down on the second. OnSharePressed captures the screen area under
 * m_screenCaptureFieldWidget at the end of a frame and posts it as a Facebook photo, asking for
 * the publish permission first when it is missing, then chains into a photo-info request.
 */
using System.Collections;
using System.Collections.Generic;
using SocialLib;
using UnityEngine;
using Multiplayer;

/// <summary>
/// Handles logic for list showing friend matches.
/// </summary>
public class FacebookMatchesController : MonoBehaviour
{
	//fields
	[SerializeField]
	private GameObject m_friendMatchDescriptionPrefab;
	[SerializeField]
	private GameObject m_matchesCategoryLabelPrefab;
	[SerializeField]
	private GameObject m_matchSelectionField;
	[SerializeField]
	private FacebookMatchViewFiller m_matchViewFieldFiller;
	[SerializeField]
	private UIGrid m_uiGrid;
	[SerializeField]
	private UIScrollBar m_scrollBar;
	[SerializeField]
	private UILabel m_infoLabel;
	[SerializeField]
	private UIWidget m_screenCaptureFieldWidget;
	[SerializeField]
	private UITexture m_testTexture;

	/// <summary>
	/// Every grid row and label instantiated here, so ClearList can destroy them; null before the
	/// first Initialize and after a full back press.
	/// </summary>
	private List<GameObject> m_gridObjectsList;
	private FacebookSocial m_fbSocialRef;
	/// <summary>
	/// Screenshot kept between GetPicture and PermissionsRequestCallback, because sharing may have
	/// to wait for an asynchronous permission request.
	/// </summary>
	private Texture2D m_photoCapturedTexture;

	private MultiplayerMatchInProgressUndoCommand m_multiplayerMatchInProgressUndoCommand;
	/// <summary>
	/// True while the detail view is open; picks which of the two back behaviours OnBackPressed
	/// takes.
	/// </summary>
	private bool m_isWatchingMatch;
	/// <summary>
	/// Set once setup finishes; blocks repeat setup until OnBackPressed fully closes the screen.
	/// </summary>
	private bool m_isStillAlive;

	public void Initialize(MultiplayerMatchInProgressUndoCommand ow_multiplayerMatchInProgressUndoCommand)
	{
		// Stored and the test texture hidden on every call, even when the guard below skips the
		// rest of the setup.
		m_multiplayerMatchInProgressUndoCommand = ow_multiplayerMatchInProgressUndoCommand;
		m_testTexture.parent.gameObject.SetActive(false);
		if(!m_isStillAlive)
		{
			m_multiplayerMatchInProgressUndoCommand.Initialize(OnBackPressed);
			m_matchViewFieldFiller.gameObject.SetActive(false);
			m_matchSelectionField.SetActive(true);
			m_fbSocialRef = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);
			m_infoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-PleaseWaitKey");
			// The list is null on first entry and after a full back press, so it is created;
			// otherwise the old rows are destroyed first.
			if(m_gridObjectsList == null)
			{
				m_gridObjectsList = new List<GameObject>();
			}
			else
			{
				ClearList();
			}

			// A cached friend list builds rows at once; otherwise rows are built from
			// FacebookGetFriendsListCallback when the request returns, and the wait text stays
			// until then.
			if(m_fbSocialRef.isFriendListAvailable)
			{
				CreateList();
			}
			else
			{
				m_fbSocialRef.FacebookGetFriendsList(FacebookGetFriendsListCallback);
			}
			m_isStillAlive = true;
		}
	}

	private void FacebookGetFriendsListCallback(SocialNetwork i_network, CallbackResult i_result, object i_info)
	{
		// Any result other than Error counts as success; on Error the wait text is replaced by a
		// failure message and no rows are built.
		if(i_result != CallbackResult.Error)
		{
			CreateList();
		}
		else
		{
			m_infoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-FailedRetrivingFriendsListKey");
		}
	}

	//private methods
	private void ClearList()
	{
		for(int i=0; i<m_gridObjectsList.Count; i++)
		{
			// Destroy takes effect after the current frame update; the list then only drops its
			// references.
			Destroy(m_gridObjectsList[i]);
		}
		m_gridObjectsList.Clear();
	}

	private void CreateList()
	{
		m_infoLabel.text = string.Empty;
		for(int i=0; i<m_fbSocialRef.FriendsInfo.Count; i++)
		{
		}
	}

	private void InstantiateMatchCategoryLabelInGrid(string i_text)
	{
		GameObject categoryLabel = Instantiate(m_matchesCategoryLabelPrefab) as GameObject;
		// Assigning transform.parent keeps the world scale, so localScale is reset to one to match
		// the grid's own scale.
		categoryLabel.transform.parent = m_uiGrid.transform;
		categoryLabel.transform.localScale = Vector3.one;
		// Tracked so ClearList removes it together with the rows.
		m_gridObjectsList.Add(categoryLabel);
		UILabel label = categoryLabel.GetComponent<UILabel>();
		// i_text is a localization key, not display text.
		label.text = LanguageLabelManager.Instance().GetText(i_text);
	}

	private void InstantiateFriendDescriptionsInGrid(List<MultiplayerMatchInfo> i_matchInfoList)
	{
		for(int i = 0; i < i_matchInfoList.Count; i++)
		{
			GameObject matchDescription = Instantiate(m_friendMatchDescriptionPrefab) as GameObject;
			matchDescription.transform.parent = m_uiGrid.transform;
			matchDescription.transform.localScale = Vector3.one;
			m_gridObjectsList.Add(matchDescription);
		}
	}

	private void OnMatchPressed(MultiplayerMatchInfo i_matchInfo, Texture i_facebookOpponentProfilePicture)
	{
		m_testTexture.parent.gameObject.SetActive(false);
		m_matchViewFieldFiller.gameObject.SetActive(true);
		m_matchViewFieldFiller.FillFields(i_matchInfo, i_facebookOpponentProfilePicture);
		m_isWatchingMatch = true;
		m_matchSelectionField.SetActive(false);		
		m_multiplayerMatchInProgressUndoCommand.ActivateAlternateBackButton();
	}

	private void OnBackPressed()
	{	
		// A back press from the detail view returns to the match list; a back press from the list
		// destroys the rows, drops the list and clears m_isStillAlive so the next Initialize
		// rebuilds everything.
		if(m_isWatchingMatch)
		{
			m_isWatchingMatch = false;
			m_matchViewFieldFiller.gameObject.SetActive(false);
			m_matchSelectionField.SetActive(true);
		}
		else
		{
			ClearList();
			m_gridObjectsList = null;
			m_isStillAlive = false;
		}
	}

	public void OnSharePressed()
	{
		StartCoroutine(GetPicture());
	}

	private IEnumerator GetPicture()
	{
		// Widget position and size are in UI units based on the root's fixed manual height, and
		// are scaled to screen pixels below.
		float left = m_screenCaptureFieldWidget.leftAnchor.absolute;
		float bottom = m_screenCaptureFieldWidget.bottomAnchor.absolute;
		float width = m_screenCaptureFieldWidget.width;
		float height = m_screenCaptureFieldWidget.height;
		
		float uiHeight = transform.root.GetComponent<UIRoot>().manualHeight;
		// Example: a 1920x1080 screen with manualHeight 720 gives uiWidth 1280 and both
		// adjustments 1.5, so a widget at left 100, bottom 50 and sized 400x300 captures the pixel
		// rect (150, 75, 600, 450).
		float uiWidth = uiHeight * ((float)Screen.width / (float)Screen.height);
		float heightAdjustment = Screen.height / uiHeight;
		float widthAdjustment = Screen.width / uiWidth;
		
		Rect rect = new Rect(left * widthAdjustment, bottom * heightAdjustment,
		                     width * widthAdjustment, height * heightAdjustment);
		
		// The texture uses the same scaled width and height, truncated to whole pixels, so the
		// read rect fits it.
		Texture2D textureToPost = new Texture2D((int)(width * widthAdjustment), (int)(height * heightAdjustment));
		
		// ReadPixels copies from the current render target, so waiting for the end of the frame
		// lets the UI finish rendering first.
		yield return new WaitForEndOfFrame();
		
		textureToPost.ReadPixels(rect, 0, 0);
		// Apply uploads the read pixels to the texture before it is shared.
		textureToPost.Apply();
		m_photoCapturedTexture = textureToPost;

		string permisssionToCheck = FacebookPermissions.ExtendedPermissions.publish_actions;

		// With the publish permission the photo is posted now; otherwise posting is deferred to
		// PermissionsRequestCallback.
		if(m_fbSocialRef.FacebookHasPermission(permisssionToCheck))
		{
			SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).
				FacebookPhotoShare(m_photoCapturedTexture, "Soccer Hero", "Una splendida partita!", OnPhotoUploaded);
		}
		else
		{
			m_fbSocialRef.FacebookPermissionsRequest(permisssionToCheck, PermissionsRequestCallback);
		}
	}

	private void PermissionsRequestCallback (SocialNetwork i_network, CallbackResult i_res, object i_info)
	{
		// A denied request only logs; the captured texture stays in m_photoCapturedTexture.
		if (i_res == CallbackResult.Error)
		{
			Debug.Log ("Permissions denied " + i_info);
		}
		else
		{
			SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).
				FacebookPhotoShare(m_photoCapturedTexture, "Soccer Hero", "Una splendida partita!", OnPhotoUploaded);	
		}
	}

 	private void OnPhotoUploaded (SocialNetwork i_network, CallbackResult i_res, object i_info)
	{
		if (i_res == CallbackResult.Error)
		{
			Debug.Log ("Error on FacebookPhotoShare: " + i_info);
		}
		else
		{
			// The successful upload's info is cast to a string, which yields null if it is not
			// one, and is passed on to request the photo details.
			SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookPhotoInfo(i_info as string, OnPhotoInfoGetted);
		}
	}

	private void OnPhotoInfoGetted (SocialNetwork i_network, CallbackResult i_res, object i_info)
	{
		// Only errors are handled; a successful result is ignored.
		if (i_res == CallbackResult.Error)
		{
			Debug.Log ("Error on FacebookPhotoInfo: " + i_info);
		}
	}
}
