using UnityEngine;

/// <summary>
/// Names the sound channel of a ChannelAudioSource: the "&lt;name&gt;" of the options' saved
/// "&lt;name&gt;Volume" and "&lt;name&gt;Muted".
/// </summary>
public interface IAudioChannelName
{
	static abstract string ChannelName { get; }
}

/// <summary>
/// Puts the AudioSource of its object on the sound channel that T names. Volume and MuteState are
/// the channel's, shared by every object of T.
/// </summary>
public abstract class ChannelAudioSource<T> : MonoBehaviour where T : ChannelAudioSource<T>, IAudioChannelName
{
	static readonly AudioChannel channel = new AudioChannel(T.ChannelName);

	public static float Volume
	{
		get { return channel.Volume; }
		set { channel.Volume = value; }
	}

	public static bool MuteState
	{
		get { return channel.MuteState; }
		set { channel.MuteState = value; }
	}

	AudioSource source;

	void Awake()
	{
		source = GetComponent<AudioSource>() ?? gameObject.AddComponent<AudioSource>();
		channel.Add(source);
	}

	void OnDestroy()
	{
		channel.Remove(source);
	}
}
