/*
 * Lazily creates one push-notification holder that subscribes to pause broadcasts from the default
 * persistent coroutine runner when built. Register hands the platform push service two callbacks;
 * success stores the raw token plus a lowercase hex copy, and errors are only logged.
 */
using UnityEngine;
using CJM;

public class PushNotification {

	static PushNotification			_instance				= null;

	byte[]							_clientToken			= null;
	string							_clientHexToken			= string.Empty;

	PushNotification()
	{
		_clientToken	  = null;
		_clientHexToken	  = string.Empty;

		CoroutineJobRunner defaultCjr 			  = CoroutineJobManager.Instance.GetDefaultPersistentRunner();
		defaultCjr.OnApplicationPauseBroadcast   += this.HandleOnApplicationPauseBroadcast;

        MarkAllNotificationsAsRead();
	}

	public static PushNotification Instance
	{
		get
		{
			if( _instance == null )
			{
				_instance 				  = new PushNotification();
			}

			return _instance;
		}
	}

	public byte[] clientToken
	{
		get { return _clientToken; }
	}

	public string clientHexToken
	{
		get { return _clientHexToken; }
	}

	void HandleOnApplicationPauseBroadcast( string cjrid, bool pause )
	{
	}

	#region Registration
	public bool registering
	{
		get { return false; }
	}

	public bool registered
	{
		// Stays false until a registration callback delivers a token, and also for an empty token
		// array.
		get { return _clientToken != null && _clientToken.Length > 0; }
	}

	/// <summary>
	/// Register for push notifications.
	/// </summary>
	public void Register()
	{
		if( !registering )
		{
			Plugins.PushService.RegisterForRemoteNotifications( HandleOnRegistered, HandleOnRegistrationError );
		}

	}

	void HandleOnRegistered( byte[] token )
	{
		_clientToken	  = token;
		// BitConverter gives dash-separated uppercase pairs, so bytes {0xAB, 0x01} become "AB-01",
		// then "AB01", then "ab01".
		_clientHexToken	  = System.BitConverter.ToString( token ).Replace( "-", string.Empty ).ToLower();
		Debug.Log( "push token: " + _clientHexToken );
	}

	void HandleOnRegistrationError( string error )
	{
		Debug.Log( "push registration error: " + error );
	}
	#endregion

	public void MarkAllNotificationsAsRead()
	{
		return;
	}
}
