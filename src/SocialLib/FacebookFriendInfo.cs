using UnityEngine;

/// <summary>
/// One Facebook friend: id, name, picture url and, once a row has loaded it, the picture.
/// </summary>
public class FacebookFriendInfo
{
	private string m_facebookId;
	private string m_facebookName;
	private string m_facebookPictureUrl;
	private Texture m_facebookProfileImage;

	public FacebookFriendInfo(string i_facebookId, string i_facebookName, string i_facebookPictureUrl)
	{
		m_facebookId = i_facebookId;
		m_facebookName = i_facebookName;
		m_facebookPictureUrl = i_facebookPictureUrl;
	}

	public string FacebookId
	{
		get { return m_facebookId; }
	}

	public string FacebookName
	{
		get { return m_facebookName; }
	}

	public string FacebookPictureUrl
	{
		get { return m_facebookPictureUrl; }
	}

	public Texture FacebookProfileImage
	{
		get { return m_facebookProfileImage; }
		set { m_facebookProfileImage = value; }
	}
}
