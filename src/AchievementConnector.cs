using System;
using System.Collections.Generic;
using Plugins;

/// <summary>
/// What an achievement list entry tells: its identifier and whether it is completed.
/// </summary>
public interface IAchievementDescriptor
{
	string Identifier { get; }
	bool Completed { get; }
}

/// <summary>
/// An achievement of the service as the game shows it.
/// </summary>
public class AchievementDescriptor : IAchievementDescriptor
{
	public string Identifier { get; private set; }
	public string Title { get; private set; }
	public string Description { get; private set; }
	public bool Completed { get; private set; }

	internal AchievementDescriptor(AchievementService.Achievement achievement)
	{
		Identifier = achievement.id;
		Title = achievement.title;
		Description = achievement.description;
		Completed = achievement.percent >= 100.0;
	}
}

/// <summary>
/// The game's bridge to the platform's achievements service: connecting signs the player in,
/// runs the store's licence check and loads the achievement list, each step answered through the
/// callback's status; progress reports come back as update events.
/// </summary>
public class AchievementConnector
{
	public enum ConnectorStatus
	{
		AuthenticationFailed,
		AuthenticationSucceeded,
		LicenseCheckFailed,
		UserSignedOut,
		AchievementLoadSucceeded,
		AchievementLoadFailed,
		GameCenterResetSucceeded,
		GameCenterResetFailed
	}

	static AchievementConnector instance;

	public static AchievementConnector Instance
	{
		get
		{
			if (instance == null) instance = new AchievementConnector();
			return instance;
		}
	}

	public event Action<IAchievementDescriptor> AchievementUpdatedSucceededEvent;
	public event Action<string> AchievementUpdatedErrorEvent;

	List<AchievementDescriptor> achievements = new List<AchievementDescriptor>();
	Action<ConnectorStatus, string> statusCallback;

	public bool IsConnected { get; private set; }

	public void ConnectToService(Action<ConnectorStatus, string> callback)
	{
		statusCallback = callback;
		AchievementService.Authenticate((signedIn, answer) =>
		{
			if (!signedIn)
			{
				callback(ConnectorStatus.AuthenticationFailed, answer);
				return;
			}
			IsConnected = true;
			callback(ConnectorStatus.AuthenticationSucceeded, answer);
			AchievementService.CheckLicense((licensed, why) =>
			{
				if (!licensed) callback(ConnectorStatus.LicenseCheckFailed, why);
			});
			AchievementService.LoadAchievements((list, error) =>
			{
				if (list == null)
				{
					callback(ConnectorStatus.AchievementLoadFailed, error);
					return;
				}
				achievements = list.ConvertAll(a => new AchievementDescriptor(a));
				callback(ConnectorStatus.AchievementLoadSucceeded, null);
			});
		});
	}

	public void DisconnectFromService()
	{
		AchievementService.SignOut();
		IsConnected = false;
		if (statusCallback != null) statusCallback(ConnectorStatus.UserSignedOut, null);
	}

	/// <summary>
	/// The loaded achievements, as a new list (the caller may sort it).
	/// </summary>
	public List<AchievementDescriptor> GetAllAchievements()
	{
		return new List<AchievementDescriptor>(achievements);
	}

	/// <summary>
	/// Sends the progress (0..100) of an achievement; the service's answer raises the update event,
	/// or the error event.
	/// </summary>
	public void ReportProgress(string identifier, float percent)
	{
		if (!IsConnected) return;
		AchievementService.ReportProgress(identifier, percent, (updated, error) =>
		{
			if (updated == null)
			{
				if (AchievementUpdatedErrorEvent != null) AchievementUpdatedErrorEvent(error);
				return;
			}
			AchievementDescriptor descriptor = new AchievementDescriptor(updated);
			int index = achievements.FindIndex(a => a.Identifier == identifier);
			if (index >= 0) achievements[index] = descriptor;
			if (AchievementUpdatedSucceededEvent != null) AchievementUpdatedSucceededEvent(descriptor);
		});
	}
}
