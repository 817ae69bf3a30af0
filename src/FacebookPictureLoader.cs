/*
 * Loads a Facebook profile picture into a UI texture and keeps it as localTexture. The player's
 * own picture is reused from the Facebook social object when it is already loaded; other pictures
 * are requested as 100×100 squares. A request counter ensures that only the latest request's reply
 * is applied.
 */
using UnityEngine;
using SocialLib;
using System;

public class FacebookPictureLoader : MonoBehaviour
{
	[SerializeField]
	private 	UITexture									m_pictureTexture;
	public 		enum PICTURE_LOADER_RESULT {SUCCESS, FAILURE};
	
	private 	Texture										m_localTexture;
	private 	bool										m_isPersistent;
	private 	FacebookSocial 								m_fbSocialRef;
	private 	string 										m_userID;
	private 	System.Action<PICTURE_LOADER_RESULT>		resultCallback;
	private 	int											m_requestCounter;

	public bool isPersistent
	{
		get
		{
			return m_isPersistent;
		}
	}

	public Texture localTexture
	{
		get
		{
			return m_localTexture;
		}
	}

	public UITexture uiTexture
	{
		get
		{
			return m_pictureTexture;
		}
	}

	public void DownloadFacebookPicture (string i_facebookUserID, System.Action<PICTURE_LOADER_RESULT> iresultCallback = null, bool i_isPersistent = false)
	{
		resultCallback = iresultCallback;
		m_isPersistent = i_isPersistent;
		// Each call takes a new ID, and the reply lambda drops answers whose ID is no longer the
		// latest. Example: with calls 1 and 2 in flight, reply 1 arrives while m_requestCounter is
		// 2 and is ignored.
		int requestID = ++m_requestCounter;

		// A persistent loader that already holds a texture skips loading and reports FAILURE. A
		// null user ID is treated as "me".
		if (isPersistent == false || m_localTexture == null)
		{
			if (i_facebookUserID != null)
			{
				m_userID 						= i_facebookUserID;
			}
			else
			{
				m_userID 						= "me";
			}
			m_fbSocialRef 						= SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);
			
			// For "me", or an ID equal to the logged-in user's ID, the picture already held by the
			// social object is used without a request.
			if (m_fbSocialRef.facebookUserProfilePicture != null && ( m_userID == "me" || m_userID == m_fbSocialRef.facebookUserID)) //don't request it again!
			{
				m_localTexture 					= m_fbSocialRef.facebookUserProfilePicture;
				m_pictureTexture.mainTexture 	= m_localTexture;
				RaiseCallback(PICTURE_LOADER_RESULT.SUCCESS);
			}
			else
			{
				m_fbSocialRef.FacebookGetProfilePictureTexture(m_userID, 
				                                               FacebookProfilePictureTypeEnum.SQUARE, 
				                                               100, 
				                                               100, 
				                                               (n, r, t) => { if (requestID == m_requestCounter) LoadingPictureTextureCallback(n, r, t); });
			}
		}
		else
		{
			RaiseCallback(PICTURE_LOADER_RESULT.FAILURE);
		}
	}

	/// <summary>
	/// The callback is cleared after it is raised, so each result is delivered at most once, and a
	/// later call replaces an undelivered callback.
	/// </summary>
	private void RaiseCallback(PICTURE_LOADER_RESULT res)
	{
		if (resultCallback != null)
		{
			resultCallback(res);
			resultCallback = null;
		}
	}

	private void LoadingPictureTextureCallback (SocialNetwork i_network, CallbackResult i_result, object i_texture2D)
	{
		if (i_result != CallbackResult.Error && i_texture2D != null)
		{
			m_localTexture 					= (Texture2D) i_texture2D;
			
			if (m_pictureTexture != null)
			{
				m_pictureTexture.mainTexture= m_localTexture;
			}
			RaiseCallback(PICTURE_LOADER_RESULT.SUCCESS);
		}
		else
		{
			RaiseCallback(PICTURE_LOADER_RESULT.FAILURE);
		}
	}
}
